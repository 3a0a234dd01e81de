using System.Collections.Generic;
using Installer.Models.ServiceModels;

namespace Installer.Models.InstallationStages
{
    /// <summary>
    /// What the consent stage shows. The view model fills <see cref="ConsentModel"/>; the consent
    /// setters fill the rest from it.
    /// </summary>
    public class ConsentStageModel
    {
        /// <summary>
        /// Source texts the setters read.
        /// </summary>
        public ConsentModel ConsentModel { get; set; }

        public string Header { get; set; }

        /// <summary>
        /// The consent text cut so that every web address is a part of its own.
        /// </summary>
        public IList<string> TextParts { get; set; } = new List<string>();

        public string DetailedText { get; set; }

        public bool IsDetailedTextVisible { get; set; }

        public string AcceptBtnLabel { get; set; }

        public string DeclineBtnLabel { get; set; }

        public string DetailsBtnLabel { get; set; }

        public bool IsDetailsBtnVisible { get; set; }
    }
}
