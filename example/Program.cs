// The start: does what Unity does for these scripts. It builds the scene, calls the game's init,
// plays frames, sends one click and prints what each step changed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using JALNERO.UI;
using JALNERO.UI.Animation;
using JALNERO.UI.Common.PopupMenuVisibility;
using JALNERO.UI.Utility.Line;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// All sections share one static scene and one clock, so each sees the objects made before it and
// the printed times keep adding up. The root panels exist before UIController.init runs, and
// ActivePanel reads them back through UIController.rootPanels. Each widget section builds its
// objects under RootPanel_GameUI, then plays frames so that its scripts' Start and Update have run
// before a line is printed.
Host.SetScreenSize(800, 600);
GameObject canvas = new GameObject("Canvas_Game", typeof(RectTransform), typeof(Canvas));
GameObject gameUI = Child("RootPanel_GameUI", canvas, typeof(RootPanel));
Child("RootPanel_Map", canvas, typeof(RootPanel));
new GameObject("Main Camera", typeof(Camera)).transform.position = new Vector3(0, 0, -10);

UIController.init();
UIController.tacticalInit();
Console.WriteLine($"init: active root panel {ActivePanel()}, Heavy ship icon '{UIController.getSizeIcon("Heavy").name}'");
UIController.activateRootPanel("RootPanel_Map");
Console.WriteLine($"activateRootPanel: active root panel {ActivePanel()}");
// PlayFrame skips scripts under an inactive root panel, so the game panel is made active again
// before widgets are built under it.
UIController.activateRootPanel("RootPanel_GameUI");

// A button template, inactive as templates are, that fades in when cloned and out when removed.
GameObject template = Child("ButtonTemplate", gameUI, typeof(Image), typeof(Button));
// Deactivated before Fade is added, so the template's own Fade gets no Awake or OnEnable;
// Scene.Clone copies this inactive flag onto the clone.
template.SetActive(false);
template.AddComponent<Fade>().container = template;
GameObject button = UIController.createFromTemplate(template);
for (int frame = 0; frame <= 2; frame++, Host.PlayFrame(0.16f))
    Console.WriteLine($"button clone at {Time.unscaledTime:0.00} s: image alpha {button.GetComponent<Image>().color.a:0.00}");
UIController.removeButton(button);
Console.WriteLine($"removeButton: clickable {button.GetComponent<Button>().interactable}");
// A destroyed object compares equal to null, so the check below turns true once the fade out has
// destroyed the clone.
Host.PlayFrame(0.32f);
Console.WriteLine($"after its fade out: button destroyed {button == null}");

// The popup menu and its invisible background, which closes it on a click.
GameObject menu = Child("PopupMenu", gameUI, typeof(MenuVisibilityCtrl));
GameObject backgroundPrefab = new GameObject("InvisibleBG", typeof(RectTransform), typeof(InvisibleBGCtrl));
typeof(MenuVisibilityCtrl).GetField("_invisibleBGPrefab", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(menu.GetComponent<MenuVisibilityCtrl>(), backgroundPrefab);
menu.GetComponent<MenuVisibilityCtrl>().show();
// The prefab itself is a scene root, so only copies placed under gameUI are found; Single throws
// unless there is exactly one.
InvisibleBGCtrl background = gameUI.GetComponentsInChildren<InvisibleBGCtrl>().Single();
Console.WriteLine($"popup shown: alpha {menu.GetComponent<CanvasGroup>().alpha}, background at sibling {background.transform.GetSiblingIndex()}, menu at {menu.transform.GetSiblingIndex()}");
((IPointerClickHandler)background).OnPointerClick(new PointerEventData());
Console.WriteLine($"click on background: popup alpha {menu.GetComponent<CanvasGroup>().alpha}, clickable {menu.GetComponent<CanvasGroup>().interactable}, background destroyed {background == null}");

// A status line typed out.
TextPrinter printer = Child("Status", gameUI, typeof(TextPrinter)).GetComponent<TextPrinter>();
printer.setText("Systems online");
for (int frame = 0; frame < 3; frame++)
{
    Host.PlayFrame(0.15f);
    Console.WriteLine($"typing: {printer.GetComponent<Text>().text}");
}

// A route drawn as screen lines.
LineGroup route = new LineGroup(canvas.transform as RectTransform, "Route");
route.createLinesFromVector3(new List<List<Vector3>> { new List<Vector3> { new Vector3(-2, -1, 0), new Vector3(0, 0, 0), new Vector3(2, 1, 0) } }, new List<Color> { Color.white });
Console.WriteLine($"route drawn with {GameObject.Find("Route").GetComponentsInChildren<Image>().Length} lines");

static GameObject Child(string name, GameObject parent, params Type[] components)
{
    GameObject child = new GameObject(name, typeof(RectTransform));
    child.transform.SetParent(parent.transform, false);
    Array.ForEach(components, type => child.AddComponent(type));
    return child;
}

// activeSelf ignores parents, so a panel counts as active by its own flag even under an inactive
// canvas.
static string ActivePanel() => string.Join(", ", UIController.rootPanels.Values.Where(p => p.gameObject.activeSelf).Select(p => p.name));
