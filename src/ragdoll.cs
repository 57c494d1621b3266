/*
 * Swaps a character for a spawned ragdoll copy for eight seconds and then restores it.
 * switchToRagdoll spawns the copy at gameObjMain's position and rotation, hides every object in
 * meshRenderers, freezes the main rigidbody and starts hide, which destroys the copy and undoes
 * both changes.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class ragdoll : MonoBehaviour
{
   public GameObject[] meshRenderers;
   public GameObject gameObjMain;
   public GameObject gameObjRag;
   public GameObject x;
   /// <summary>
   /// Blocks a second swap until hide has restored the character.
   /// </summary>
   private bool switching = false;
   public virtual void switchToRagdoll ()
   {
      if( !switching )
      {
         switching = true;
         x = (GameObject) Instantiate(gameObjRag,gameObjMain.transform.position,gameObjMain.transform.rotation);
         for(int i = 0; i < meshRenderers.Length; i++)
         {
            meshRenderers[i].renderer.enabled = false;
         }
         
         gameObjMain.rigidbody.isKinematic = true;
        StartCoroutine(hide());
      }
   }
   
   public virtual IEnumerator hide ()
   {
      yield return new WaitForSeconds(8);
      Destroy(x);
      for(int i = 0; i < meshRenderers.Length; i++)
         {
            meshRenderers[i].renderer.enabled = true;
         }
      gameObjMain.rigidbody.isKinematic = false;
      switching = false;
   }
   public virtual void Main ()
   {
      PlayerPrefs.SetInt("ragdoll",1);
   }
}
