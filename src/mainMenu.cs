/*
 * Draws a two-page menu as a row of image buttons near the bottom of the screen and turns presses
 * into scene loads, an external link, or a scene name stored in PlayerPrefs under LevelToLoad. The
 * level field picks which page OnGUI draws on each pass, and the third button on page 2 returns to
 * page 1. Some buttons set curAction and call doCompute, which maps that code to a page switch,
 * quit or a loadLevel method and then clears it. The iGUI and dGUI coroutines grow or shrink one
 * rect over a second and share the computeing flag and lastCompute index with OnGUI.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class mainMenu : MonoBehaviour
{
   public GUITexture mainGUI;
   public Texture[] texMains;
   public Rect[] rects;
   public Rect[] rects_2;
   public GUISkin hideSkin;
   public GUISkin defaultSkin;
   public drawLoading loadScript;
   public Texture2D helpText;
   public GUIStyle testStyle;
   /// <summary>
   /// Index of the rect that iGUI last grew; -1 means none, and any other value makes OnGUI start
   /// dGUI to shrink it back.
   /// </summary>
   private int lastCompute = -1;
   private bool computeing;
   /// <summary>
   /// Action code that doCompute reads: 0 for page 1, 1 for page 2, 2 to quit, and 3 to 6 to store
   /// a scene name; -1 means nothing is pending.
   /// </summary>
   private int curAction = -1;
   public int level = 1;
   
   public virtual void Start ()
   {
      // Sets the inset to a full-screen rect whose origin lies half a screen left of and below the
      // texture's anchor.
      mainGUI.pixelInset = new Rect(-Screen.width/2,-Screen.height/2,Screen.width,Screen.height);
      rects[0].x = 1;
      rects[0].y = 1;
      // Spaces the buttons a quarter screen apart, relative to the group that OnGUI opens; at 800
      // px wide they sit at x 1, 200, 400 and 600.
      rects[1].x = Screen.width*0.25f;
      rects[1].y = 1;
      rects[2].x = Screen.width*0.5f;
      rects[2].y = 1;
      
      rects[6].x = Screen.width*0.75f;
      rects[6].y = 1;
   }
   
   public virtual void OnGUI ()
   {
      GUI.depth = 1;
      GUI.skin = hideSkin;
      // Puts the group origin 25 px in from the left and 100 px above the bottom edge, so every
      // rect is measured from that corner.
      GUI.BeginGroup(new Rect(25,Screen.height-100,1000,1000));
      if(level == 1)
      {
         GUI.DrawTexture(rects[0],texMains[0],ScaleMode.StretchToFill);
         GUI.DrawTexture(rects[1],texMains[1],ScaleMode.StretchToFill);
         GUI.DrawTexture(rects[2],texMains[6],ScaleMode.StretchToFill);
         GUI.DrawTexture(rects[6],texMains[2],ScaleMode.StretchToFill);
         if(GUI.Button(rects[1],"",testStyle))
         {
            Application.LoadLevel("help");
            curAction = 5;
         }
         
         if(GUI.Button(rects[6],"",testStyle))
         {
            Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID");
         }
         
         if(GUI.Button(rects[2],"",testStyle))
         {
            Application.LoadLevel("localscore");
            curAction = 6;
         }
         
         if(GUI.Button(rects[0],"",testStyle))
         {
            loadScript.enabled = true;
            PlayerPrefs.SetString("LevelToLoad","ThirdPerson-DirectEventMode-DoubleJoystick");
         }
         if(GUI.Button(rects[1],"",testStyle))
         {
            if(level == 1)
               curAction = 5;
            else if(level == 2)
               curAction = 4;
            doCompute();
         }
         
         if(GUI.Button(rects[2],"",testStyle))
         {
            if(level == 1)
               curAction = 6;
            else if(level == 2)
               curAction = 0;
            doCompute();
         }
         else if (lastCompute != - 1)
         {
            // Runs only on passes where the rects[2] button was not pressed and a rect is still
            // grown.
            StartCoroutine(dGUI(lastCompute));
         }
      }
      GUI.EndGroup();
      GUI.BeginGroup(new Rect(25,Screen.height-100,1000,1000));
      if(level == 2)
      {
         GUI.DrawTexture(rects[0],texMains[3],ScaleMode.StretchToFill);
         GUI.DrawTexture(rects[1],texMains[4],ScaleMode.StretchToFill);
         GUI.DrawTexture(rects[2],texMains[5],ScaleMode.StretchToFill);
         if(GUI.Button(rects[0],"",testStyle))
         {
            loadLevel();
         }
         if(GUI.Button(rects[1],"",testStyle))
         {
            loadLevel2();
         }
         if(GUI.Button(rects[2],"",testStyle))
         {
            level = 1;
         }
      }
      GUI.EndGroup();
   }
   
   public virtual void  Update (){
   }
   
   public virtual IEnumerator iGUI (int by)
   {
      if(!computeing)
      {
          computeing = true;
          float startTime = Time.time + 1f;
        
          while(startTime > Time.time)
          {
             // Grows by 20 px per second of frame time, which adds about 20 px over the one-second
             // loop.
             rects[by].width = rects[by].width + Time.deltaTime*20;
             rects[by].height = rects[by].height + Time.deltaTime*20;
             yield return null;
          }   
          computeing = true;
          lastCompute = by; 
      }
   }
   
   public virtual IEnumerator dGUI (int by)
   {
      if(!computeing)
      {
          computeing = true;
          float startTime = Time.time + 1f;
        
          while(startTime > Time.time)
          {
             rects[by].width = rects[by].width - Time.deltaTime*20;
             rects[by].height = rects[by].height - Time.deltaTime*20;
             yield return null;
          }   
          computeing = true;
          lastCompute = -1;
          // Runs any action still pending once the shrink finishes.
          doCompute();
      }
   }
   
   public virtual void doCompute ()
   {
      switch (curAction)
      {
         case 0:
            level = 1;
            break;
         case 1:
            level = 2;
            break;
         case 2:
            quit();
            break;
         case 3:
            loadScript.enabled = true;
            loadLevel();
            break;
         case 4:
            loadScript.enabled = true;
            loadLevel2();
            break;
         case 5:
            loadScript.enabled = true;
            loadLevel3();
            break;
         case 6:
            loadScript.enabled = true;
            loadLevel4();
            break;
         default:
            break;
      };
      // Clears the code so that a later call without a new action falls to the default case.
      curAction = -1;
   }
   
   public virtual void loadLevel ()
   {
      loadScript.enabled = true;
      PlayerPrefs.SetString("LevelToLoad","CityRace");
   }
   public virtual void loadLevel2 ()
   {
      loadScript.enabled = true;
      PlayerPrefs.SetString("LevelToLoad","infiniteRun");
   }
   
   public virtual void loadLevel3 ()
   {
      PlayerPrefs.SetString("LevelToLoad","help");
   }
   
   public virtual void loadLevel4 ()
   {
      PlayerPrefs.SetString("LevelToLoad","localscore");
   }
   public virtual void quit ()
   {
      Application.Quit();  
   }
}
