using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The minimap: one marker for each registered owner, showing the owner's icon. Each frame the
/// markers are placed from their owners' x and z relative to the map camera, so the map is centred
/// on the eagle. Markers whose owner has gone are taken away.
/// </summary>
public class MiniMapController : MonoBehaviour {

    public Transform mapcamera;
    public float scale = 1;
    static MiniMapController instanse;
    static Dictionary<GameObject, Image> markers = new Dictionary<GameObject, Image>();

    void Awake () {
        instanse = this;
    }

    public static void RegisterMapObject(GameObject owner, Image icon)
    {
        RemoveMapObject(owner);
        Image marker = new GameObject(owner.name + " marker").AddComponent<Image>();
        marker.sprite = icon.sprite;
        marker.transform.parent = instanse.transform;
        markers[owner] = marker;
    }

    public static void RemoveMapObject(GameObject owner)
    {
        Image marker;
        if (markers.TryGetValue(owner, out marker))
        {
            Destroy(marker.gameObject);
            markers.Remove(owner);
        }
    }

    void Update () {
        foreach (GameObject owner in new List<GameObject>(markers.Keys))
        {
            if (owner == null || markers[owner] == null)
            {
                RemoveMapObject(owner);
                continue;
            }
            Vector3 offset = owner.transform.position - mapcamera.position;
            markers[owner].transform.localPosition = new Vector3(offset.x * scale, offset.z * scale, 0);
        }
    }
}
