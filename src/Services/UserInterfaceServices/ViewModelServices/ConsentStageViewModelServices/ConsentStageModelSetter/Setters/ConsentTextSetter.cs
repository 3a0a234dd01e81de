using System;
using System.Linq;
using System.Text.RegularExpressions;
using Installer.Models.InstallationStages;
using Installer.Services.UserInterfaceServices.Helpers;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.ConsentStageViewModelServices.ConsentStageModelSetter.Setters
{
    /// <summary>
    /// Cuts the consent text before and after every web address, so the view can show each
    /// address as a link between plain parts.
    /// </summary>
    public class ConsentTextSetter : ISetter
    {
        private static readonly Regex WebAddress = new Regex(@"https?://\S+", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        private readonly ITextSlicer _textSlicer;

        public ConsentTextSetter(ITextSlicer textSlicer)
        {
            _textSlicer = textSlicer ?? throw new ArgumentNullException(nameof(textSlicer));
        }

        public int SettingOrder => 2;

        public void Set(ConsentStageModel consentStageModel)
        {
            string text = consentStageModel.ConsentModel.ConsentText ?? string.Empty;
            var slicingPositions = WebAddress.Matches(text)
                .SelectMany(match => new[] { match.Index, match.Index + match.Length })
                .ToList();

            consentStageModel.TextParts = _textSlicer.SliceAtGivenIndexes(text, slicingPositions);
        }
    }
}
