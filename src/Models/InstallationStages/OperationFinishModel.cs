using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Installer.Models.InstallationStages
{
    /// <summary>
    /// What the finish stage shows. Flags default to false (hidden); the setters only switch them on.
    /// </summary>
    public class OperationFinishModel
    {
        public string Header { get; set; }
        public string Description { get; set; }
        public IList<Component> Components { get; set; }
        public Thickness ContentMargin { get; set; }

        /// <summary>
        /// A frozen image, because the model may be built off the UI thread.
        /// </summary>
        public ImageSource HeaderIconImage { get; set; }

        public bool IsHeaderIconVisible { get; set; }
        public bool IsCloseBtnVisible { get; set; }
        public bool IsErrorLogBtnVisible { get; set; }
        public bool IsFinishBtnVisible { get; set; }
        public bool IsShowDetailsBtnVisible { get; set; }
        public bool IsRebootRequired { get; set; }
        public bool IsRebootWithAutoInstallButtonVisible { get; set; }
        public bool IsIntelDownloadCenterVisible { get; set; }
        public bool IsIgccNextCheckboxVisible { get; set; }
        public bool IsIgccNextCheckboxChecked { get; set; }
        public bool CanDisplayIgccNextCheckbox { get; set; }
    }
}
