/*
 * Declares a host's transfer-function load, save and status-message operations.
 */
namespace Visualization.Common
{
    public interface ITransFuncLoadSaveDialog
    {
        void SaveTransferFunctionDialog();
        void LoadTransferFunctionDialog();
        void SetStatusMessage(string message);
    }
}
