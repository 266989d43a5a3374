/*
 * Moves a rising water object up the screen and shows how far below a line it still is. Its speed
 * grows toward a cap, which is lower while the high score is under 100, and each OnMoveDown adds
 * flood that pushes it back down.
 */
using UnityEngine;
using UnityEngine.UI;

public class waterScript : MonoBehaviour
{
    private float flood;
    public float position = -13;

    public float speed = 0.6f;
    public float maxSpeed = 6.5f;
    private float acceleration = 0.6f;

    public Text waterText;
    public Image waterImage;
    public Image waterIconImage;
    public Image waterBarImage;
    private float waterSpriteHeight;

    // Use this for initialization
    void Start()
    {
        if (GameController.controller.gameData.getNumber("highScore") < 100)
        {
            maxSpeed = 4f;
        }

        waterText.text = "0";
        waterSpriteHeight = GetComponent<BoxCollider2D>().bounds.size.y/2;

        sceneControllerScript.OnMoveDown += new sceneControllerScript.MoveDownEvent(addFlood);
    }

    void OnDestroy()
    {
        // Removing a newly built delegate works because delegates for the same target and method
        // compare equal; without this, the static event would keep calling this object.
        sceneControllerScript.OnMoveDown -= new sceneControllerScript.MoveDownEvent(addFlood);
    }

    // Update is called once per frame
    void Update()
    {
        if(speed < maxSpeed)
        {
            speed += acceleration * Time.deltaTime;
        }
        else
        {
            speed = maxSpeed;
        }

        position += Time.deltaTime * speed;
        transform.position = new Vector2(transform.position.x, position);

        if (flood > 0)
        {
            // Flood drains at 10 per second while moving the water down at the same rate, so each
            // move lowers it by about 1 unit.
            flood -= Time.deltaTime * 10;
            position -= Time.deltaTime * 10;
        }
        else
        {
            flood = 0;
        }

        setText();
    }

    public void addFlood()
    {
        flood++;
    }

    private void setText()
    {
        // This is the gap between the water's top and y -5. For example, position -13 with a half
        // height of 3 gives 5, and the bar fills to (50 - 5) / 50 = 0.9.
        float distance = (position + waterSpriteHeight + 5f) * -1f;

        if (distance > 0)
        {
            waterText.enabled = true;
            waterImage.enabled = true;
            waterBarImage.enabled = true;
            waterIconImage.enabled = true;
            waterBarImage.fillAmount = (50f - distance) / 50f;
            waterText.text = distance.ToString("F1");
        }
        else
        {
            waterText.enabled = false;
            waterImage.enabled = false;
            waterIconImage.enabled = false;
            waterBarImage.enabled = false;
        }
    }
}
