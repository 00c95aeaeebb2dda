/*
 * Exposes a purchase's product ID and lets a handler record how it resolved.
 */
namespace GoogleMobileAds.Api
{
    public interface ICustomInAppPurchase
    {
        string ProductId
        {
            get;
        }
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
