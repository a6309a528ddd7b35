// Stand-in for DevExpress.Utils.Gesture.GestureID (Windows touch gesture ids; callers import the namespace only).
namespace DevExpress.Utils.Gesture
{
    public enum GestureID { Begin = 1, End = 2, Zoom = 3, Pan = 4, Rotate = 5, TwoFingerTap = 6, PressAndTap = 7 }
}
