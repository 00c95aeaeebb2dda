/*
 * Declares SKU validation, handling of completed purchases and the Android public key used for
 * default purchase processing.
 */
namespace GoogleMobileAds.Api
{
    public interface IDefaultInAppPurchaseProcessor
    {
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);
        bool IsValidPurchase(string sku);
        string AndroidPublicKey
        {
            get;
        }
    }
}
