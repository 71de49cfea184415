/*
 * Each frame sets this object's x scale positive when the parent ATK_flower's Fright is true and
 * negative otherwise, keeping the magnitude read at Start.
 */
using UnityEngine;

public class Flower : MonoBehaviour
{
   GameObject ThisObject;
   Vector3 scale;
   ATK_flower parentScript;


   void Start()
   {
      ThisObject = gameObject;
      scale = ThisObject.transform.localScale;
      parentScript = GetComponentInParent<ATK_flower>();
   }


   void Update()
   {
      if (parentScript.Fright)
      {
         scale.x = Mathf.Abs(scale.x);
         gameObject.transform.localScale = scale;
      }
      else
      {
         scale.x = -Mathf.Abs(scale.x);
         gameObject.transform.localScale = scale;
      }
   }
}
