// The scenes the example registers, built in code in place of the missing scene assets.
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        public static void Register()
        {
            Host.Register("MainMenu", () =>
            {
                GameObject go = Obj("MainMenu");
                MainMenu menu = go.AddComponent<MainMenu>();
                menu.LoadScreen = Obj("LoadScreen", go, active: false);
                menu.LoadSlider = Obj("LoadSlider", go).AddComponent<Slider>();
            });
            Host.Register("BattleModeMenu", () =>
            {
                GameObject go = Obj("BattleModeMenu");
                BattleModeMenu menu = go.AddComponent<BattleModeMenu>();
                menu.LoadScreen = Obj("LoadScreen", go, active: false);
                menu.LoadSlider = Obj("LoadSlider", go).AddComponent<Slider>();
            });
            Host.Register("OneOnOneDeathBattle", Battle);
        }

        /// <summary>A new object, under the parent when one is given, at a local position.</summary>
        public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, string tag = null, bool active = true)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.parent = parent.transform;
            go.transform.localPosition = new Vector3(x, y, 0);
            if (tag != null) go.tag = tag;
            go.SetActive(active);
            return go;
        }
    }
}
