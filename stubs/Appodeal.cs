// Stand-in for the Appodeal ads plug-in: shows no ad, only says which ad type was asked for.
namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        public static void show(int adTypes) { System.Console.WriteLine("Ad shown: type " + adTypes); }
    }
}
