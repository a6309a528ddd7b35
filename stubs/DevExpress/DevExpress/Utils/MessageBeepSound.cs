// Stand-in for DevExpress.Utils.MessageBeepSound (sound played when a message box shows).
namespace DevExpress.Utils
{
    public enum MessageBeepSound { None = -1, Default = 0, Information = 64, Warning = 48, Error = 16, Question = 32 }
}
