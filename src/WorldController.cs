/*
 * Builds the scrolling road as columns of eight sprite tiles, one column per x unit, and spawns
 * cars at its leading edge on a random timer. Start fills 30 columns. Update then adds one column
 * ahead and destroys the oldest each time the player nears the front, so tiles stays at 30 columns
 * with index 0 the oldest.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorldController : MonoBehaviour
{
    [SerializeField] public GameObject Player;
    [SerializeField] public Sprite emptySprite;
    [SerializeField] public Sprite line1;
    [SerializeField] public Sprite line2;
    [SerializeField] public Sprite treeSprite;
    [SerializeField] public Sprite grassSprite;
    [SerializeField] public GameObject car;

    List<GameObject[]> tiles = new List<GameObject[]>();

    System.Random rnd = new System.Random(System.DateTime.Now.ToString().GetHashCode());

    int tile_x;

    float carTimer = 0;
    float timerMax = 5f;

    // Start is called before the first frame update
    void Start()
    {
        while (tiles.Count < 30)
        {
            addTiles();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // After Start, tile_x is 30, so column 30 is added and column 0 removed once the player
        // passes x 10.
        if (Player.transform.position.x > tile_x - 20)
        {
            addTiles();

            foreach (GameObject go in tiles[0])
            {
                Destroy(go);
            }
            tiles.RemoveAt(0);
        }

        carTimer += Time.deltaTime;

        if (carTimer > timerMax) 
        {
            // Subtracting rather than zeroing keeps the overshoot for the next interval.
            carTimer -= timerMax;
            Instantiate(car, new Vector3(tile_x, 3, 1), Quaternion.identity);
            // Next(30,70)/10f gives 3.0 to 6.9 seconds in steps of 0.1.
            timerMax = rnd.Next(30, 70)/10f;
        }
        
    }

    void addTiles()
    {
        GameObject[] tile = new GameObject[8];
        for (int y = 0; y < 8; y++)
        {
            tile[y] = new GameObject("X" + tile_x + " Y" + y);
            tile[y].transform.parent = this.transform;
            tile[y].transform.position = new Vector3(tile_x, y, transform.position.z);

            var sr = tile[y].AddComponent<SpriteRenderer>();

            sr.sprite = emptySprite;
            // Rows 2 and 5 are lane lines with colliders, and rows 3 and 4 stay empty road. The
            // continue skips the random scenery, so only rows 0, 1, 6 and 7 get trees or grass.
            switch (y)
            {
                case 2:
                    sr.sprite = line1;
                    tile[y].AddComponent<EdgeCollider2D>();
                    continue;
                case 3:
                case 4:
                    sr.sprite = emptySprite;
                    continue;
                case 5:
                    sr.sprite = line2;
                    tile[y].AddComponent<EdgeCollider2D>();
                    continue;
                default:
                    break;
            }
            int random = rnd.Next(0, 100);
            if (random < 10)
            {
                sr.sprite = treeSprite;
            }
            else if (random < 30)
            {
                sr.sprite = grassSprite;
            }
            else
            {
                sr.sprite = emptySprite;
            }
        }
        tiles.Add(tile);
        tile_x = tile_x + 1;
    }
}
