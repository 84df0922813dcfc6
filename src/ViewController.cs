/*
 * Switches named UI panels. A View holds ViewItems and shows one of them while hiding the rest.
 * Each ViewController registers its views in a static dictionary keyed by viewName on Awake and
 * removes them on OnDestroy. The static ShowViewItem then reaches any registered view through a
 * "view/item" path.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class ViewItemEvents {

  public UnityEvent onShow = new UnityEvent();
  public UnityEvent onHide = new UnityEvent();

}

[System.Serializable]
public class ViewItem {

  public string name;
  public GameObject gameObj;
  public ViewItemEvents events;
  Animator anim;

  void Init() {
    if (!anim && gameObj) {
      anim = gameObj.GetComponent<Animator>();
    }
  }

  public void Show() {

    Init();

    if (gameObj) {
      JackUtils.ControllActive(gameObj, true);
      events.onShow.Invoke();
    }
  }

  public void Hide() {

    Init();

    if (gameObj) {
      events.onHide.Invoke();
      JackUtils.ControllActive(gameObj, false);
    }
  }

}

[System.Serializable]
public class View {

  public string viewName = string.Empty;
  public string deffItemName;
  public ViewItem[] items;

  protected bool isBusy;

  /// <summary>
  /// Set to the last item whose name matched in ShowViewItem.
  /// </summary>
  protected ViewItem curr;

  public ViewItem GetItem(string name) {

    foreach (var item in items) {
      if (item.name == name) {
        return item;
      }
    }

    return null;

  }

  public void ShowViewItem(string name) {

    // Non-matching items are hidden before the match is shown, so their onHide fires first; with
    // no match, every item ends hidden.
    foreach (var item in items) {
      if (item.name != name) {
        item.Hide();
      }
    }

    bool isError = true;

    foreach (var item in items) {
      if (item.name == name) {
        isError = false;
        item.Show();
        curr = item;
      }
    }

    if (isError) {
      Debug.LogWarning("Have no items with name '" + name + "'");
    }

  }

}

public class ViewController : MonoBehaviour {

  /// <summary>
  /// Static, so it is shared by every ViewController instance.
  /// </summary>
  protected static SortedDictionary<string, View> all = new SortedDictionary<string, View>();
  public View[] views;

  public void RegistrateViewInAll(View v) {
    // Empty names are never registered, and a name already present keeps its first view.
    if (v.viewName != string.Empty && !all.ContainsKey(v.viewName)) {
      all.Add(v.viewName, v);
    }
  }

  public void DeleteViewFromAll(View v) {
    if (v.viewName != string.Empty) {
      if (all.ContainsKey(v.viewName)) {
        // Removes the entry only if it holds this same instance, so a view that lost a name clash
        // cannot unregister the other.
        if (all[v.viewName] == v) {
          all.Remove(v.viewName);
        }
      }
    }
  }


  public static View GetById(string id) {

    if (all.ContainsKey(id)) {
      return all[id];
    }

    return null;

  }

  public void ShowViewItem2(string path) {
    ShowViewItem(path);
  }

  public static void ShowViewItem(string path) {
    // Example: "Menu/Settings" splits into ["Menu", "Settings"]; "a/b/c" gives three parts and is
    // rejected.
    string[] arr = path.Split('/');

    if (arr.Length == 2) {
      if (all.ContainsKey(arr[0])) {
        var item = all[arr[0]];
        item.ShowViewItem(arr[1]);
      } else {
        Debug.LogError("View with name '" + arr[0] + "' was not finded!");
      }
    } else {
      Debug.LogError("Path must contains a 2 parts only! Parts must be separated by '/'");
    }
  }

  protected virtual void Awake() {
    for (int i = 0; i < views.Length; i++) {
      RegistrateViewInAll(views[i]);

      // Shows the default item at startup, which also hides all other items of the view.
      if (views[i].deffItemName != string.Empty) {
        views[i].ShowViewItem(views[i].deffItemName);
      }
    }
  }

  protected virtual void OnDestroy() {
    for (int i = 0; i < views.Length; i++) {
      DeleteViewFromAll(views[i]);
    }
  }

}
