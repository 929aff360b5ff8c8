using System;

namespace EasyMobile
{
    /// <summary>
    /// A module that requires data privacy consent.
    /// </summary>
    public interface IConsentRequirable
    {
        /// <summary>
        /// Handlers receive the consent status after each update.
        /// </summary>
        event Action<ConsentStatus> DataPrivacyConsentUpdated;

        ConsentStatus DataPrivacyConsent { get; }

        void GrantDataPrivacyConsent();

        void RevokeDataPrivacyConsent();
    }
}
