/*
 * Turns a consent type into a model by copying the header and texts of the first matching creator.
 * When no creator matches or reading one throws, the failure is logged and a model with the type
 * and empty texts is returned instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Installer.Core.Utilities.Logging;
using Installer.Models.Enums;
using Installer.Models.ServiceModels;
using Installer.Services.UserInterfaceServices.ViewModelServices.ConsentStageViewModelServices.ConsentModelCreator.Creators;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.ConsentStageViewModelServices.ConsentModelCreator
{
    /// <summary>
    /// Builds the consent model from the first creator registered for the type; without one the
    /// model carries only the type and empty texts.
    /// </summary>
    public class ConsentModelCreator : IConsentModelCreator
    {
        private readonly IEnumerable<IConsentCreator> _consentCreators;

        public ConsentModelCreator(IEnumerable<IConsentCreator> consentCreators)
        {
            // Only a null collection is rejected; an empty one is accepted, and every Create call
            // then falls back.
            _consentCreators = consentCreators ?? throw new ArgumentNullException(nameof(consentCreators));
        }

        public ConsentModel Create(ConsentType consentType)
        {
            try
            {
                // First throws InvalidOperationException when no creator matches, which lands in
                // the catch below; among duplicates, the earliest registered one wins.
                IConsentCreator creator = _consentCreators.First(c => c.ConsentType == consentType);

                return new ConsentModel
                {
                    ConsentType = consentType,
                    ConsentHeader = creator.ConsentHeader,
                    ConsentText = creator.ConsentText,
                    ConsentDetailedText = creator.ConsentDetailedText
                };
            }
            catch (Exception e)
            {
                Logger.Exception(e, $"Something went wrong while creating the {consentType} consent model.");
            }

            // Empty strings rather than nulls keep every text of the returned model non-null.
            return new ConsentModel
            {
                ConsentType = consentType,
                ConsentHeader = string.Empty,
                ConsentText = string.Empty,
                ConsentDetailedText = string.Empty
            };
        }
    }
}
