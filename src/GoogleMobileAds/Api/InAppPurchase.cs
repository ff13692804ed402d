namespace GoogleMobileAds.Api
{
    /// <summary>
    /// A purchase handed to custom processing; it must report how it ended through
    /// RecordResolution.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Gets the product ID for this In-App Purchase.
        /// </summary>
        string ProductId { get; }

        void RecordResolution(PurchaseResolutionType resolution);
    }

    /// <summary>
    /// Implemented by the app to handle purchases itself.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }

    /// <summary>
    /// Used when the default purchase flow is chosen; validation is done by SKU.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// Notify mediation that an in-app purchase was completed.
        /// </summary>
        /// <param name="result">The result of the in-app purchase.</param>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        /// Determines whether the given in-app purchase is valid.
        /// </summary>
        /// <returns><c>true</c> if the in-app purchase is valid, <c>false</c> otherwise.</returns>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// Gets the Android public key for this application.
        /// </summary>
        /// <returns>The Android public key.</returns>
        string AndroidPublicKey { get; }
    }

    /// <summary>
    /// The outcome of a completed purchase; FinishPurchase closes the transaction.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Gets the SKU of the product being purchased.
        /// </summary>
        string ProductId { get; }

        void FinishPurchase();
    }

    /// <summary>
    /// Fixed numbers for how a custom purchase ended.
    /// </summary>
    public enum PurchaseResolutionType
    {
        Failure = 0,
        Success = 1,
        Cancelled = 2,
        InvalidProduct = 3
    }
}
