#region

using System.Collections.Generic;

#endregion

namespace GoogleMobileAds.Common
{
    // Inferface for the custom native template ad (when implemented in
    // GoogleMobileAds/Platform).
    public interface ICustomNativeTemplateClient
    {
        // Returns the identifier for the TemplateID to distinguish between
        // multiple kinds of native custom template ads in the same app.
        string GetTemplateId();

        // Returns the asset corresponding the key as an byte array.
        byte[] GetImageByteArray(string key);

        // Returns a list of all the available asset names.
        List<string> GetAvailableAssetNames();

        // Returns the asset corresponding the key as a string.
        string GetText(string key);

        // Programmatically performs a user click on the background part of the
        // custom native ad.
        void PerformClick(string assetName);

        // Records an impression to the Google Mobile Ads Server.
        void RecordImpression();
    }
}
