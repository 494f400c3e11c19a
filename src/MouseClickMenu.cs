using UnityEngine;

public class MouseClickMenu : MonoBehaviour {

// Use this for initialization
void Start () {

}

// Update is called once per frame
void Update () {
// Acts on release of the left button; both named prefabs are matched but nothing happens on a hit
// yet.
if(Input.GetMouseButtonUp(0)){
Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
RaycastHit hit;

if(Physics.Raycast(ray, out hit)){
switch(hit.collider.gameObject.name){
case "Prefab_generic_F":
break;
case "Prefab_generic_M":
break;
}
}
}
}
}
