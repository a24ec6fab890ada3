namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The result of an in-app purchase. The actual purchase must be completed by calling
    /// FinishPurchase. This can be done in the In-App Purchase callback. Note that
    /// FinishPurchase will not actually produce the purchase event from Google. Rather, it
    /// acts as a response to Google saying the app has acknowledged the purchase.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Finishes the purchase. This will notify Google that the app has successfully handled the
        /// purchase. The purchase is then consumed and cannot be reversed. If not called, Google
        /// will buy back the purchase and it will be refunded to the user.
        /// </summary>
        void FinishPurchase();

        /// <summary>
        /// Gets the purchased product's ID. This string is specified in the product list in the 
        /// developer console.
        /// </summary>
        string ProductId { get; }
    }
}
