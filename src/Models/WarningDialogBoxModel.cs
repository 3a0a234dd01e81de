namespace Installer.Models
{
    /// <summary>
    /// Texts and visible buttons of the warning dialog. Buttons are hidden unless switched on.
    /// </summary>
    public class WarningDialogBoxModel
    {
        public string Header { get; set; }
        public string Description { get; set; }
        public bool IsYesButtonVisible { get; set; }
        public bool IsNoButtonVisible { get; set; }
        public bool IsCancelButtonVisible { get; set; }
        public bool IsOkButtonVisible { get; set; }
    }
}
