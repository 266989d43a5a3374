/*
 * Runs a play session of a climbing scene. Start restores the score and playtime when the saved
 * resume flag is set, then places the cliff and twelve rock rows and hands itself to the player
 * object. In Update, each accepted touch moves the player, raises OnMoveDown, adds a rock row at
 * the top and scores a point, while a countdown spawns spiders. setGameOver writes the run's
 * statistics once and saves them.
 */
using UnityEngine;
using UnityEngine.UI;

public class sceneControllerScript : MonoBehaviour
{
    bool isGameOver;

    public Text scoreText;
    public Text gemsText;
    public static int points; //Score

    private float gems;
    private float gemsCollected;

    public GameObject cliff;
    public GameObject rock;
    public GameObject player;
    public GameObject spiderPrefab;

    public static int backgroundID;

    public delegate void MoveDownEvent();
    public static event MoveDownEvent OnMoveDown;

    /// <summary>
    /// The x position of the most recent rock; each new rock steps stepSize left or right from
    /// here.
    /// </summary>
    public float lastRockPosition;
    public float stepSize = 1.0f;

    private float backgroundSize;

    private static int bgStepSize = 90;

    private float lastStep;
    /// <summary>
    /// Counts down in seconds to the next spider rather than recording when the last one appeared.
    /// </summary>
    private float lastSpider;

    private float playtime;

    /// <summary>
    /// The score and playtime a resumed run starts with, already added at its earlier game over.
    /// </summary>
    private int resumedPoints;
    private float resumedPlaytime;

    //Recieve touches
    //Create a row of rocks

    // Use this for initialization
    void Start()
    {
        // Integer Random.Range excludes its upper bound, so this passes a value from 8 to 11.
        GameController.controller.playLoop(Random.Range(8, 12));

        lastSpider = Random.Range(5f, 7f);
        playtime = Time.timeSinceLevelLoad;

        gems = GameController.controller.gameData.getNumber("gems");
        gemsText.text = gems.ToString();

        // The resume flag is cleared at once, so only this one load resumes.
        if(GameController.controller.gameData.getNumber("resuming") != 0f)
        {
            points = (int)GameController.controller.gameData.getNumber("lastScore");
            resumedPoints = points;
            GameController.controller.gameData.setNumber("resuming", 0f);
            print("RESUMING");
            resumedPlaytime = GameController.controller.gameData.getNumber("lastPlaytime");
            // Shifting the start back makes the game-over difference include the earlier time:
            // with 30 s resumed, a start at 0 and game over at 20, playtime becomes 50.
            playtime = Time.timeSinceLevelLoad - resumedPlaytime;
        }
        else
        {
            points = 0;
        }

        // With the id at 0, the transition step in getBackgroundId is skipped, so a resumed score
        // gets its even background directly.
        backgroundID = 0;
        GameObject myCliff = Instantiate(cliff);
        myCliff.GetComponent<SpriteRenderer>().sprite = GameController.controller.cliffSprites[getBackgroundId()];
        scoreText.text = points.ToString();
        GameController.controller.gameData.setNumber("lastScore", 0);

        backgroundSize = 4.0f;
        // Rows 0 to 11 sit at y -5 to 6, and row 3 also places the player.
        for (int i=0; i<12; i++)
        {
            createRock(i);
        }
        player.SendMessage("setSceneController", this);

    }

    void Update()
    {
        // Handle screen touches.
        for (int i=0; i<Input.touchCount; i++)
        {
            // A touch counts only in its Began phase, more than 0.1 s after the last accepted one,
            // and before game over.
            if(Input.GetTouch(i).phase == TouchPhase.Began && lastStep + 0.1f < Time.time && !isGameOver)
            {
                // Touches left of the screen centre move the player left, and all others move it
                // right.
                if((Screen.width/2) > Input.GetTouch(i).position.x)
                {
                    player.SendMessage("moveLeft");
                }
                else
                {
                    player.SendMessage("moveRight");
                }

                if(OnMoveDown != null)
                {
                    OnMoveDown();
                }
                GameController.controller.playOnce(Random.Range(3,8));

                createRock();
                lastStep = Time.time;

                points++;
                scoreText.text = points.ToString();
            }
        }

        // The first spider comes after 5 to 7 s, then one every 8 to 15 s.
        lastSpider -= Time.deltaTime;

        if(lastSpider < 0)
        {
            Instantiate(spiderPrefab);
            lastSpider = Random.Range(8f, 15f);
        }
    }

    /// <summary>
    /// Maps points to an even id at 90 points per stage, capped at 8, so 95 points gives 2. When
    /// leaving a nonzero even id, it first returns the odd id below the new one: from 2, at 180
    /// points it returns 3, then 4 on the next call. The result is stored, so each call advances
    /// this state.
    /// </summary>
    public static int getBackgroundId()
    {
        int bgId = (points / bgStepSize) * 2;
        if (bgId > 8)
            bgId = 8;

        if(bgId != backgroundID && (backgroundID%2) == 0 && backgroundID != 0)
        {
            bgId --;
        }

        backgroundID = bgId;

        return bgId;
    }

    public void setGameOver()
    {
        // The guard means the statistics are written only on the first call.
        if (!isGameOver)
        {
            isGameOver = true;
            playtime = Time.timeSinceLevelLoad - playtime;

            GameController.controller.gameData.increaseNumber("games", 1);
            GameController.controller.gameData.setNumber("lastScore", points);
            // Height and total playtime add only what was gained after a resume, while lastScore
            // and lastPlaytime keep the full totals that a later resume starts from.
            GameController.controller.gameData.increaseNumber("totalHeight", points - resumedPoints);
            GameController.controller.gameData.increaseNumber("gems", gemsCollected);
            GameController.controller.gameData.increaseNumber("totalGems", gemsCollected);
            GameController.controller.gameData.setNumber("lastGems", gemsCollected);
            GameController.controller.gameData.increaseNumber("playtime", playtime - resumedPlaytime);
            GameController.controller.gameData.setNumber("lastPlaytime", playtime);
            if (points > GameController.controller.gameData.getNumber("highScore"))
            {
                GameController.controller.gameData.setNumber("highScore", points);
            }
            GameController.controller.SaveData();
        }
    }

    /// <summary>
    /// Builds an initial row at y = i - 5. The x moves by stepSize either way at about even odds
    /// and reflects back from the edges, so from 2 a step of +1 gives 3, which becomes 1.
    /// </summary>
    private void createRock(float i)
    {
        if(Random.Range(0f,2f) > 1f)
        {
            lastRockPosition -= stepSize;
        }
        else
        {
            lastRockPosition +=  stepSize;
        }

        if (lastRockPosition < (-backgroundSize)/2)
        {
            lastRockPosition += 2 * stepSize;
        }

        if (lastRockPosition > (backgroundSize)/2)
        {
            lastRockPosition -= 2 * stepSize;
        }


        GameObject myRock = Instantiate(rock);
        myRock.transform.position = new Vector3(lastRockPosition, i - 5.0f, 3);

        if(i == 3)
        {
            player.SendMessage("setPosition", new Vector3(lastRockPosition, i - 5.0f, 3));
        }
    }

    public void addGem()
    {
        gemsCollected += 1;
        gemsText.text = (gems + gemsCollected).ToString();
    }

    /// <summary>
    /// Adds one rock at the top row, y 6, using the same step and edge rule as the initial rows.
    /// </summary>
    private void createRock()
    {
        float rockBeforePosition = lastRockPosition;

        GameObject myRock = Instantiate(rock);
        if(Random.Range(0f,2f) > 1f)
        {
            lastRockPosition -= stepSize;
        }
        else
        {
            lastRockPosition +=  stepSize;
        }

        if (lastRockPosition < (-backgroundSize)/2)
        {
            lastRockPosition += 2 * stepSize;
        }

        if (lastRockPosition > (backgroundSize)/2)
        {
            lastRockPosition -= 2 * stepSize;
        }
        myRock.transform.position = new Vector3(lastRockPosition, 6.0f, 3);


        // Strictly inside the edges, Random.Range(1,4) returns 1 to 3, so a second rock appears
        // one time in three.
        if(lastRockPosition > -2 && lastRockPosition < 2)
        {
            if(Random.Range(1,4) == 2)
            {
                createNearbyRock(rockBeforePosition);
            }
        }

    }


    /// <summary>
    /// Places the extra rock 2 units from the new one, against the direction just stepped: with
    /// stepSize 1, a move from 0 to 1 puts it at -1. The position's sign decides only when x did
    /// not change, and results outside -2 to 2 are dropped.
    /// </summary>
    private void createNearbyRock(float rockBeforePosition)
    {
        float nearbyRockPosition;

        if(lastRockPosition > 0)
        {
            nearbyRockPosition = lastRockPosition - 2;
        }
        else
        {
            nearbyRockPosition = lastRockPosition + 2;
        }

        if(lastRockPosition > rockBeforePosition)
        {
            nearbyRockPosition = lastRockPosition - 2;
        }

        if(lastRockPosition < rockBeforePosition)
        {
            nearbyRockPosition = lastRockPosition + 2;
        }


        if(nearbyRockPosition <= 2 && nearbyRockPosition >= -2)
        {
            GameObject nearbyRock = Instantiate(rock);
            nearbyRock.transform.position = new Vector3(nearbyRockPosition, 6.0f, 3);
        }
    }

}
