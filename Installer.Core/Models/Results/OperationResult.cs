using Installer.Core.Models.Enums;

namespace Installer.Core.Models.Results
{
    /// <summary>
    /// Outcome of a component installation; a component never asks for a reboot.
    /// </summary>
    public class OperationResult : IOperationResult
    {
        private readonly Enums.OperationResult _result;

        public OperationResult(Enums.OperationResult result)
        {
            _result = result;
        }

        Enums.OperationResult IOperationResult.OperationResult => _result;
        public RebootType Reboot => RebootType.NotRequired;
    }
}
