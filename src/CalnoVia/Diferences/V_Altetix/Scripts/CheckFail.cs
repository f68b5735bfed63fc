/*
 * Keeps a fail line at distance below the highest height the hero has reached.
 * Modules.SetGameOver(false) is called once the hero drops under that line.
 */
using UnityEngine;

public class CheckFail : MonoBehaviour
{
    public float distance = 10f;//abaixo do ponto mais alto

    private float highestPoint;

    public void ResetPoint()
    {
        // Needs a current hero. It restarts the record at the hero's present height, so a hero at
        // 20 puts the line at 10.
        highestPoint = Modules.myHeroNow.transform.position.y;
    }

    void Update()
    {
        if (Modules.myHeroNow == null)
        { return; }

        float heroY = Modules.myHeroNow.transform.position.y;
        if (heroY > highestPoint)
        {
            highestPoint = heroY;
        }
        transform.position = new Vector3(transform.position.x, highestPoint - distance, transform.position.z);

        // The gameOver check makes this fire once, not on every frame while the hero keeps
        // falling.
        if (!Modules.gameOver && heroY < transform.position.y)
        {
            Modules.SetGameOver(false);
        }
    }
}
