/*
 * Static helpers convert positions between world, screen and viewport space using Unity's Camera
 * methods, and from screen space to a RectTransform's local UI space. Every conversion except
 * ScreenToUI uses Camera.main when no camera is passed. The conversions from screen or viewport to
 * world replace the given z with a depth taken from the camera's position.
 */
using UnityEngine;

public class PosTransTool {
    //世界坐标转换到屏幕坐标
    public static Vector3 WorldToScreen(Vector3 worldPos, Camera camera = null) {
        if (camera == null) {
            camera = Camera.main;
        }
        return camera.WorldToScreenPoint(worldPos);
    }

    // 屏幕坐标转世界坐标
    public static Vector3 ScreenToWorld(Vector3 screenPos, Camera camera = null) {
        if (camera == null) {
            camera = Camera.main;
        }
        // The incoming z is replaced by the distance to z=0. For an unrotated camera at z = -10
        // facing +z, depth 10 puts the result on the world plane z = 0.
        Vector3 screenPosClone = new Vector3(screenPos.x, screenPos.y, -camera.transform.position.z);
        return camera.ScreenToWorldPoint(screenPosClone);
    }

    public static Vector3 WorldToViewport(Vector3 worldPos, Camera camera = null) {
        if (camera == null) {
            camera = Camera.main;
        }

        return camera.WorldToViewportPoint(worldPos);
    }

    public static Vector3 ViewportToWorld(Vector3 viewportPos, Camera camera = null) {
        if (camera == null) {
            camera = Camera.main;
        }

        Vector3 viewportPosClone = new Vector3(viewportPos.x, viewportPos.y, -camera.transform.position.z);
        return camera.ViewportToWorldPoint(viewportPosClone);
    }

    public static Vector3 ScreenToViewport(Vector3 screenPos, Camera camera = null) {
        if (camera == null) {
            camera = Camera.main;
        }

        // This maps pixel positions into the 0..1 range of the screen.
        return camera.ScreenToViewportPoint(screenPos);
    }

    public static Vector3 ViewportToScreen(Vector3 viewportPos, Camera camera = null) {
        if (camera == null) {
            camera = Camera.main;
        }

        return camera.ViewportToScreenPoint(viewportPos);
    }
    //屏幕坐标转UGUI界面坐标
    public static Vector2 ScreenToUI(RectTransform rect, Vector3 screenPos, Camera camera = null) {
        //第一个参数是Canvas上相对的RectTransform
        RectTransformUtility.ScreenPointToLocalPointInRectangle(rect, screenPos, camera, out Vector2 localPos);
        // A null camera is passed through unchanged here, which RectTransformUtility expects for a
        // Screen Space - Overlay canvas. localPos is relative to the rect's pivot.
        return localPos;
    }
}
