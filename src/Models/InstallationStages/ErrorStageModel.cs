using System.Collections.Generic;
using System.Windows.Input;

namespace Installer.Models.InstallationStages
{
    /// <summary>
    /// What the error stage shows: texts, one button per entry (key = label) and the exit code.
    /// </summary>
    public class ErrorStageModel
    {
        public string Header { get; set; }
        public string Description { get; set; }
        public Dictionary<string, ICommand> Buttons { get; set; }
        public int ExitCode { get; set; }
    }
}
