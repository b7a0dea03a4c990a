/*
 * Places coin prefabs inside a box bounded by four marker transforms. In coin rush mode they form
 * a regular grid; on a normal map they form a random scatter. Scattered coins are kept in
 * instantiatedCoins so that Update can destroy them and scatter a fresh set when the player's
 * NoRagColCheck raises reInstaCoins at the start of a new round. LateUpdate lowers that flag
 * again.
 */
using UnityEngine;

public class CoinSpawner : MonoBehaviour {

    /// <summary>
    /// Length of instantiatedCoins and the upper bound of each random scatter.
    /// </summary>
    public int coinSpawnLimit;

    public GameObject Player;
    public GameObject CoinPrefab;

    public Transform heightLimit;
    public Transform leftLimit;

    public Transform lowerLimit;
    public Transform leftStart;
    public float space;

    public bool coinRush;
    public bool normalMap;

    GameObject[] instantiatedCoins;

    // Use this for initialization
    void Start ()
    {
        instantiatedCoins = new GameObject[coinSpawnLimit];
        if (coinRush)
        {
            // Rows go up from lowerLimit to heightLimit and columns go right from leftStart to
            // leftLimit in steps of space, both ends included; for example, x from 0 to 10 with
            // space 2.5 gives columns at 0, 2.5, 5, 7.5 and 10. space must be positive for the
            // loops to end.
            for (float i = lowerLimit.position.y; i <= heightLimit.position.y; i += space)
            {
                for (float j = leftStart.position.x; j <= leftLimit.position.x; j += space)
                {
                    Vector3 pos = new Vector3(j, i, leftStart.localPosition.z);
                    GameObject go = Instantiate(CoinPrefab, pos, Quaternion.Euler(new Vector3(0, 180, 0)));
                    go.transform.localScale = new Vector3(4, 4, 4);
                    go.SetActive(true);
                    // Grid coins are parented here but not stored, so Update never removes them.
                    go.transform.parent = this.transform;
                }
            }
        }
        else if (normalMap)
        {
            // The integer Range excludes its upper bound. With coinSpawnLimit 10 this gives 1 to
            // 9, and the inclusive loop below places 2 to 10 coins in slots 0 to 9.
            int randomCoinLimit = Random.Range(1, coinSpawnLimit);
            for (int i = 0; i <= randomCoinLimit; i++)
            {
                float yPos = lowerLimit.position.y;
                float yLimitPos = heightLimit.position.y;

                float xPos = leftStart.position.x;
                float xLimitPos = leftLimit.position.x;

                float xRandom = Random.Range(xPos, xLimitPos);
                float yRandom = Random.Range(yPos, yLimitPos);

                Vector3 pos = new Vector3(xRandom, yRandom, leftStart.position.z);
                GameObject go = Instantiate(CoinPrefab, pos, Quaternion.Euler(new Vector3(0, 180, 0)));
                go.transform.localScale = new Vector3(4, 4, 4);
                go.SetActive(true);
                go.transform.parent = this.transform;
                instantiatedCoins[i] = go;
            }
        }
    }

    void Update()
    {
        // Set by NoRagColCheck when all respawn points have been used and a new round begins; a
        // coin rush grid is laid once and not refilled.
        if (!coinRush && Player.GetComponent<NoRagColCheck>().reInstaCoins)
        {
            int randomCoinLimit = Random.Range(1, coinSpawnLimit);
            for (int i = 0; i < instantiatedCoins.Length; i++)
            {
                // A slot can already read null when its coin was destroyed elsewhere, because
                // Unity's equality treats a destroyed object as null.
                if (instantiatedCoins[i] == null)
                    continue;
                Destroy(instantiatedCoins[i]);
            }

            // Slots are overwritten from 0 upward. Higher slots left over from a larger earlier
            // scatter still point at destroyed coins, which the null check above skips on the next
            // refill.
            for (int i = 0; i <= randomCoinLimit; i++)
            {
                
                float yPos = lowerLimit.position.y;
                float yLimitPos = heightLimit.position.y;

                float xPos = leftStart.position.x;
                float xLimitPos = leftLimit.position.x;

                float xRandom = Random.Range(xPos, xLimitPos);
                float yRandom = Random.Range(yPos, yLimitPos);

                Vector3 pos = new Vector3(xRandom, yRandom, leftStart.position.z);
                GameObject go = Instantiate(CoinPrefab, pos, Quaternion.Euler(new Vector3(0, 180, 0)));
                go.transform.localScale = new Vector3(4, 4, 4);
                go.SetActive(true);
                go.transform.parent = this.transform;
                instantiatedCoins[i] = go;
            }
        }
    }

    void LateUpdate()
    {
        // Cleared after every spawner's Update has seen it, so each refills once per round.
        Player.GetComponent<NoRagColCheck>().reInstaCoins = false;
    }
}
