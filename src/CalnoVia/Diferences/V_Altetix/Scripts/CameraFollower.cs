/*
 * Places the camera in one of two ways. In the menu it sits fixed at originPoint. While follow is
 * set, it eases towards the current hero plus offset in each LateUpdate. Game over stops the
 * following, and moreSmoothTime adds to smoothTime, so a larger value slows the approach.
 */
using UnityEngine;

public class CameraFollower : MonoBehaviour
{
    public Vector3 originPoint;//menu, zero do metro
    public Vector3 offset;//do hero
    public float smoothTime = 0.3f;

    private bool follow;
    private float moreSmoothTime;
    private Vector3 velocity = Vector3.zero;

    public void SetMenuCam()
    {
        follow = false;
        transform.position = originPoint;
    }

    public void SetPointLoad()
    {
        follow = false;//o level move a camera
    }

    public void SetEffectStartLevel()
    {
        // The old velocity is dropped, so the descent starts from rest.
        velocity = Vector3.zero;
        follow = true;//desce do teto ate o hero
    }

    public void UnlockFollower()
    {
        follow = true;
    }

    public void SetMoreSmoothTime(float more)
    {
        moreSmoothTime = more;
    }

    void LateUpdate()
    {
        // Once the game is over, follow stays cleared until SetEffectStartLevel or UnlockFollower
        // sets it again.
        if (Modules.gameOver)
        {
            follow = false;
        }

        if (!follow || Modules.myHeroNow == null)
        { return; }

        // LateUpdate runs after every Update of the frame, so this uses the hero's position from
        // the current frame.
        transform.position = Vector3.SmoothDamp(transform.position, Modules.myHeroNow.transform.position + offset, ref velocity, smoothTime + moreSmoothTime);
    }
}
