// Stand-in for the card game's camera views: switching views and locking them does nothing visible here.
namespace DiskCardGame
{
    public enum View { Default, Board, Hand, CardAbilities, BoardCenter, Backpack, OpponentQueue }
    public enum ViewLockState { Unlocked, Locked }
    public enum ViewControlMode { Default, ChoosingSlot }

    public partial class ViewController
    {
        public ViewLockState LockState { get; set; }
        public void SwitchToControlMode(ViewControlMode mode, bool immediate = false) { }
    }

    public partial class ViewManager : Singleton<ViewManager>
    {
        public View CurrentView { get; private set; }
        public ViewController Controller { get; } = new ViewController();
        public void SwitchToView(View view, bool immediate = false, bool lockAfter = false) => CurrentView = view;
    }
}
