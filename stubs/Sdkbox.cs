// Stand-in for the Sdkbox purchase plug-in: only the product it hands to the menu's callbacks; it buys nothing.
namespace Sdkbox
{
    public class Product
    {
        public string name;
        public string currencyCode;
        public string price;
    }
}
