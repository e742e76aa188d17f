// Stand-in for the Unity Localization package (not the package): a language the game can switch to.
namespace UnityEngine.Localization
{
    public class Locale : Object
    {
        public Locale(string name)
        {
            this.name = name;
        }
    }
}
