/*
 * Converts between screen pixels and world coordinates through the camera named GUI Camera when
 * one exists, falling back to Camera.main otherwise. It also derives the visible world-space edges
 * and size from the bottom-left and top-right screen corners.
 */
using UnityEngine;

public static class GetScreen 
{
    private static string cameraName = "GUI Camera"; 

	public static Vector3 ScreenToWorldPoint(Vector3 point)
    {
        Camera cam = Camera.main;
        // If several cameras share the name, the last one in allCameras wins.
        for (int i = 0; i < Camera.allCamerasCount; i++)
        {
            if (Camera.allCameras[i].name == cameraName)
            {
                cam = Camera.allCameras[i];
            }
        }
        return cam.ScreenToWorldPoint(point);
    }

    public static Vector2 WorldToScreenPoint(Vector3 point)
    {
        Camera cam = Camera.main;
        for (int i = 0; i < Camera.allCamerasCount; i++)
        {
            if (Camera.allCameras[i].name == cameraName)
            {
                cam = Camera.allCameras[i];
            }
        }
        return cam.WorldToScreenPoint(point);
    }

    public static float left
    {
        get
        {
            // Left and bottom both come from pixel (0,0), while right and top come from the
            // top-right pixel.
            return ScreenToWorldPoint(new Vector3(0, 0, 0)).x;
        }
    }

    public static float right
    {
        get
        {
            return ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0)).x;
        }
    }

    public static float bottom
    {
        get
        {
            return ScreenToWorldPoint(new Vector3(0, 0, 0)).y;
        }
    }

    public static float top
    {
        get
        {
            return ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0f)).y;
        }
    }

    public static float width
    {
        get
        {
            // For an orthographic camera of size 5 at 16:9, this is about 10 × 16/9 ≈ 17.8 world
            // units.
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
