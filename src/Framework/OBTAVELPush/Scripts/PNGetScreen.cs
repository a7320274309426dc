/*
 * Converts between screen and world positions through the camera named "GUI Camera", falling back
 * to Camera.main. It derives the screen's world-space edges and size from those conversions.
 */
using UnityEngine;

public static class PNGetScreen
{
      static string cameraName = "GUI Camera";
      public static Vector3 ScreenToWorldPoint(Vector3 point)
      {
            // Each call searches all cameras again, and if several share the name, the last one
            // found is used.
            Camera camera0 = Camera.main;
            for(int i=0; i<Camera.allCamerasCount; i++)
              if(Camera.allCameras[i].name == cameraName) 
                   camera0 = Camera.allCameras[i];
            return camera0.ScreenToWorldPoint(point);
      }
      public static Vector2 WorldToScreenPoint(Vector3 point)
      {
            Camera camera0 = Camera.main;
            for(int i=0; i<Camera.allCamerasCount; i++)
              if(Camera.allCameras[i].name == cameraName) 
                   camera0 = Camera.allCameras[i];
            return camera0.WorldToScreenPoint(point);
      }


      public static float left
      {
            get
            {
                  // Screen point (0,0) is the bottom-left corner, so its world x and y give left
                  // and bottom. The point (Screen.width, Screen.height) gives right and top.
                  return ScreenToWorldPoint(new Vector3(0f, 0f, 0f)).x;
            }
      }

      
      public static float right
      {
            get
            {
                  return ScreenToWorldPoint(new Vector3(Screen.width,Screen.height,0f)).x;
            }
      }
      

      
      public static float bottom
      {
            get
            {
                  return ScreenToWorldPoint(new Vector3(0f, 0f, 0f)).y;
            }
      }
      

      
      public static float top
      {
            get
            {
                  return ScreenToWorldPoint(new Vector3(Screen.width,Screen.height,0f)).y;
            }
      }

      
      public static float width
      {
            get
            {
                  // Each read of width or height recomputes both bounds, which costs two camera
                  // lookups.
                  return right - left;
            }
      }

      
      public static float height
      {
            get
            {
                  return top - bottom;
            }
      }

}
