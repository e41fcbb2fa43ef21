// Does Unity's part: starts the menu, sends it each button or key typed, then runs a frame.
using System;
using UnityEngine;

class Program
{
    static void Main()
    {
        MenuMain menu = new MenuMain();
        menu.SendMessage("Start");
        string line;
        while (Application.isPlaying && (line = Console.ReadLine()) != null)
        {
            if (line == "Escape")
            {
                Input.keyDown = KeyCode.Escape;
            }
            else
            {
                menu.SendMessage(line);
            }
            menu.SendMessage("Update");
            Input.keyDown = KeyCode.None;
            Console.WriteLine("Volume " + AudioListener.volume + ", Cash " + PlayerPrefs.GetInt("Cash"));
        }
    }
}
