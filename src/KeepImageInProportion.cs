/*
 * Ties the z scale to the x scale by the main texture's height-to-width ratio, both at runtime and
 * while selected in the editor, unless Awake removes the component.
 */
using UnityEngine;

public class KeepImageInProportion : MonoBehaviour {

private float xP;
public int withOriginal = 1;
public int heightOriginal = 1;
private Vector3 oldScale = Vector3.one;
public bool needToDestroy = true;





void Awake()
{
if(needToDestroy == true)
{
Destroy(this);
}

}




void Update () {
// Only a changed x drives z; a change to z alone is just recorded.
if(oldScale != gameObject.transform.localScale){
withOriginal = gameObject.renderer.sharedMaterial.mainTexture.width;
heightOriginal = gameObject.renderer.sharedMaterial.mainTexture.height;
Vector3 temp = gameObject.transform.localScale;
// The float cast avoids integer division: a texture 200 wide and 100 high gives 0.5, so an x scale
// of 4 sets z to 2.
xP = (float)heightOriginal/withOriginal;
if(oldScale.x != temp.x) temp.z = temp.x * xP;
gameObject.transform.localScale = temp;
oldScale = temp;
}
}

void OnDrawGizmosSelected (){
if(oldScale != gameObject.transform.localScale){
withOriginal = gameObject.renderer.sharedMaterial.mainTexture.width;
heightOriginal = gameObject.renderer.sharedMaterial.mainTexture.height;
Vector3 temp = gameObject.transform.localScale;
xP = (float)heightOriginal/withOriginal;
if(oldScale.x != temp.x) temp.z = temp.x * xP;
gameObject.transform.localScale = temp;
oldScale = temp;
}
}



}
