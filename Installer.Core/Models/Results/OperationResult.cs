using Installer.Core.Models.Enums;

namespace Installer.Core.Models.Results
{
    /// <summary>
    /// Outcome of a component installation.
    /// </summary>
    public class OperationResult : IOperationResult
    {
        private readonly Enums.OperationResult _result;

        public OperationResult(Enums.OperationResult result, RebootType reboot = RebootType.NotRequired)
        {
            _result = result;
            Reboot = reboot;
        }

        Enums.OperationResult IOperationResult.OperationResult => _result;
        public RebootType Reboot { get; }
    }
}
