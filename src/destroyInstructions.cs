/*
 * Removes this object at scene start once the saved high score is above 15, after printing that
 * score.
 */
using UnityEngine;

public class destroyInstructions : MonoBehaviour
{
    void Start()
    {
        print(GameController.controller.gameData.getNumber("highScore"));
        if (GameController.controller.gameData.getNumber("highScore") > 15)
        {
            Destroy(gameObject);
        }
    }

    void Update()
    {
    }
}
