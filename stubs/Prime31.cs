// Stand-in for Prime31's StoreKit plugin: the receipt type the game's declarations name.
namespace Prime31
{
    public class StoreKitReceipt
    {
    }
}
