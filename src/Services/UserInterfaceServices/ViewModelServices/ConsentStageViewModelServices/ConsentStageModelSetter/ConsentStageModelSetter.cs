/*
 * Fills a consent stage model by running each setter in ascending SettingOrder, then the details
 * button setter. Any exception is logged and swallowed, so callers never see it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Installer.Core.Utilities.Logging;
using Installer.Models.InstallationStages;
using Installer.Services.UserInterfaceServices.ViewModelServices.ConsentStageViewModelServices.ConsentStageModelSetter.Setters;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.ConsentStageViewModelServices.ConsentStageModelSetter
{
    /// <summary>
    /// Runs the consent setters by ascending SettingOrder, then the details button setter last.
    /// </summary>
    public class ConsentStageModelSetter : IConsentStageModelSetter
    {
        private readonly IEnumerable<ISetter> _setters;
        private readonly IDetailsBtnSetter _detailsBtnSetter;

        public ConsentStageModelSetter(IEnumerable<ISetter> setters, IDetailsBtnSetter detailsBtnSetter)
        {
            _setters = setters ?? throw new ArgumentNullException(nameof(setters));
            _detailsBtnSetter = detailsBtnSetter ?? throw new ArgumentNullException(nameof(detailsBtnSetter));
        }

        public void Set(ConsentStageModel consentStageModel)
        {
            try
            {
                // A failing setter stops the rest; the model keeps what was set so far.
                foreach (ISetter setter in _setters.OrderBy(s => s.SettingOrder))
                {
                    setter.Set(consentStageModel);
                }

                // Kept last because it reads DetailedText, which the detailed text setter fills.
                _detailsBtnSetter.Set(consentStageModel);
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while setting the consent stage model.");
            }
        }
    }
}
