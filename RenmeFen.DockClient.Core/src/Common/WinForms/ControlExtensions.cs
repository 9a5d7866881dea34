/*
 * Runs an action on a control's UI thread. When already on it, the action runs inline; otherwise
 * Invoke is called from a thread-pool task, so the caller returns at once.
 */
using System.Threading.Tasks;
using TheBlackRoom.WinForms.Extensions;

namespace Common.WinForms {
  public static class ControlExtensions {
    public static void UIThreadAsync(this System.Windows.Forms.Control ctrl, System.Windows.Forms.MethodInvoker action) {
      if (ctrl.InvokeRequired) {
        Task.Run(()=> { ctrl.Invoke(action); });
      } else {
        action();
      }
    }
  }
}
