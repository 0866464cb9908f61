/*
 * Static UI hub. init loads the size sprites and stat-icon sprites once. tacticalInit indexes
 * every RootPanel under the object named Canvas_Game and leaves only the game UI panel active.
 * createFromTemplate clones a template beside it and starts every IAnimatable on the clone.
 * removeButton runs the exit animations, which destroy their containers, or destroys the object
 * outright when there are none.
 */
using System.Collections.Generic;
using JALNERO.UI;
using System.Linq;
using UnityEngine.UI;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using JALNERO.UI.Animation;

namespace JALNERO.UI
{
    public static class UIController
    {
        /// <summary>
        /// Keyed by GameObject name. Dictionary.Add throws if two panels share a name.
        /// </summary>
        public static Dictionary<string, RootPanel> rootPanels = new Dictionary<string, RootPanel>();
        public static GameObject canvas_game;
        public static Dictionary<string, Sprite> effectIcons = new Dictionary<string, Sprite>();
        /// <summary>
        /// Makes init idempotent. A second call returns before the effectIcons.Add calls, which
        /// would throw on duplicate keys.
        /// </summary>
        private static bool amInitialised = false;
        /// <summary>
        /// Null until init runs, and also null if Resources.Load finds no sprite at the path.
        /// </summary>
        public static Sprite light;
        public static Sprite medium;
        public static Sprite heavy;
        public static Sprite superHeavy;
        public static Sprite stationSize;

        public static void init()
        {
            if (amInitialised) return;
            light = Resources.Load<Sprite>("UI/fitting/light");
            medium = Resources.Load<Sprite>("UI/fitting/medium");
            heavy = Resources.Load<Sprite>("UI/fitting/heavy");
            superHeavy = Resources.Load<Sprite>("UI/fitting/superHeavy");
            stationSize = Resources.Load<Sprite>("UI/fitting/stationSize");

            // Several keys share one sprite: hull and hullBuff both use the armour icon, and cost
            // and tradeCost both use the resources icon.
            effectIcons.Add("magazineBuffPercent", Resources.Load<Sprite>("UI/icons/statIcons/magazineSize"));
            effectIcons.Add("ammoStorageBuffPoints", Resources.Load<Sprite>("UI/icons/statIcons/ammoStorage"));
            effectIcons.Add("capacitorBuffPercent", Resources.Load<Sprite>("UI/icons/statIcons/capacitor"));
            effectIcons.Add("reactorBuffPercent", Resources.Load<Sprite>("UI/icons/statIcons/energyDrain"));
            effectIcons.Add("hullBuff", Resources.Load<Sprite>("UI/icons/statIcons/armour"));
            effectIcons.Add("sensorBuffPercent", Resources.Load<Sprite>("UI/icons/statIcons/sensors"));

            effectIcons.Add("rateOfFireBuffPercent", Resources.Load<Sprite>("UI/icons/statIcons/fireRate"));
            effectIcons.Add("reloadTimeBuffPercent", Resources.Load<Sprite>("UI/icons/statIcons/reloadTime"));

            effectIcons.Add("powerRequired", Resources.Load<Sprite>("UI/icons/statIcons/energyDrain"));
            effectIcons.Add("damage", Resources.Load<Sprite>("UI/icons/statIcons/damage"));
            effectIcons.Add("hull", Resources.Load<Sprite>("UI/icons/statIcons/armour"));
            effectIcons.Add("starmapScanRange", Resources.Load<Sprite>("UI/icons/statIcons/sensors"));
            effectIcons.Add("cost", Resources.Load<Sprite>("UI/icons/managerIcons/resources"));
            effectIcons.Add("fireRate", Resources.Load<Sprite>("UI/icons/statIcons/fireRate"));
            effectIcons.Add("magazineSize", Resources.Load<Sprite>("UI/icons/statIcons/magazineSize"));
            effectIcons.Add("reloadTime", Resources.Load<Sprite>("UI/icons/statIcons/reloadTime"));
            effectIcons.Add("tradeCost", Resources.Load<Sprite>("UI/icons/managerIcons/resources"));
            amInitialised = true;
        }

        public static void tacticalInit()
        {
            // GameObject.Find matches an active object by exact name.
            canvas_game = GameObject.Find("Canvas_Game");

            // Cleared so a repeated call, for example after a scene reload, starts from an empty
            // index.
            rootPanels.Clear();



            // Passing true indexes inactive panels as well, so hidden panels can be switched on
            // later.
            var RPs = canvas_game.GetComponentsInChildren<RootPanel>(true);
            foreach (var rp in RPs)
            {
                rootPanels.Add(rp.name, rp);
            }
            activateRootPanel("RootPanel_GameUI");
        }

        public static void activateRootPanel(string name)
        {
            foreach (var kvp in rootPanels)
            {
                // Matches by object name. An unknown name deactivates every panel.
                if (kvp.Value.name == name)
                {
                    kvp.Value.gameObject.SetActive(true);
                }
                else
                {
                    kvp.Value.gameObject.SetActive(false);
                }
            }
        }

        public static void startAnimation(GameObject obj)
        {
            // Keeps each MonoBehaviour whose type implements IAnimatable. Without includeInactive,
            // components on inactive objects are skipped, so a clone created with active false
            // starts no effects.
            foreach (Animation.IAnimatable am in obj.GetComponentsInChildren<MonoBehaviour>().Where(a => a.GetType().GetInterfaces().Any(k => k == typeof(Animation.IAnimatable))).Select(a => (Animation.IAnimatable)a).ToArray())
            {
                am.on();
            }
        }

        public static GameObject createFromTemplate(GameObject template, bool active = true, bool animateStart = true)
        {
            GameObject obj = GameObject.Instantiate(template);
            // Passing false keeps the template's local position, rotation and scale under the same
            // parent. The template itself is left untouched.
            obj.transform.SetParent(template.transform.parent, false);
            obj.SetActive(active);
            if (animateStart)
            {
                startAnimation(obj);
            }
            return obj;
        }

        public static T createFromTemplate<T>(GameObject template, bool active = true, bool animateStart = true)
        {
            GameObject obj = createFromTemplate(template, active, animateStart);
            // Looks only on the clone's root object, not its children.
            return obj.GetComponent<T>();
        }

        public static void removeButton(GameObject button)
        {
            // Each IAnimatable not already marked for death gets off(true), and its exit animation
            // destroys its container. The mark check stops a repeated call from restarting exits.
            // With no IAnimatable, the object is destroyed at once.
            var animatables = button.GetComponentsInChildren<MonoBehaviour>().Where(a => a.GetType().GetInterfaces().Any(k => k == typeof(Animation.IAnimatable))).Select(a => (Animation.IAnimatable)a).ToArray();
            if (animatables.Length > 0)
            {
                foreach (Animation.IAnimatable am in animatables)
                {
                    if (!am.isMarkedForDeath())
                    {
                        am.off(true);
                    }
                }
            }
            else
            {
                GameObject.Destroy(button);
            }
        }

        public static Sprite getSizeIcon(string size)
        {
            // Unknown, null or differently cased sizes fall back to the medium sprite. For
            // example, "light" returns medium.
            Sprite img = medium;
            switch (size)
            {
                case "Light":
                    img = light;
                    break;
                case "Medium":
                    img = medium;
                    break;
                case "Heavy":
                    img = heavy;
                    break;
                case "SuperHeavy":
                    img = superHeavy;
                    break;
                case "Station":
                    img = stationSize;
                    break;
            }
            return img;
        }
    }
}
