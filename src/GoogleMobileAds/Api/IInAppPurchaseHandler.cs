namespace GoogleMobileAds.Api
{
    /// <summary>
    /// An interface for a handler into the native layer to finish an in-app purchase.
    /// </summary>
    public interface IInAppPurchaseHandler
    {
        /// <summary>
        /// OnInAppPurchaseFinished is implemented by the Google Mobile Ads SDK to finish the
        /// in-app purchase once it is complete.
        /// > [!WARNING]
        /// > This can have unspecified behavior if not called when an in-app purchase is valid and
        /// > has not been acted on.
        /// </summary>
        /// <param name="result"><see cref="GoogleMobileAds.Api.IInAppPurchaseResult"/> object
        ///     containing the in-app purchase result.</param>
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);

        /// <summary>
        /// IsValidPurchase is implemented by the Google Mobile Ads SDK to check with the native
        /// layer whether a purchase is valid and has not already been finished. This will always
        /// return true on iOS.
        /// </summary>
        /// <param name="sku">The product Id to check.</param>
        /// <returns><c>true</c>, if it is a valid purchase and has not been acted on,
        /// <c>false</c> otherwise.</returns>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// This is the Android public key, found in the Admob dashboard.
        /// </summary>
        /// <value>The Android public key.</value>
        string AndroidPublicKey { get; }
    }
}
