// Stand-in for Unity's UI (not Unity's code): the fields of the UI components that the game's
// scripts set. The console host reads them to print the screen and to take clicks.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    // A disabled Button takes no click.
    public class Button : Behaviour
    {
    }
}
