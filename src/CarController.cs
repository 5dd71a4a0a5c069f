/*
 * Gives each spawned vehicle a random sprite and lane, drives it right at 1 unit per second, and
 * destroys it once the player is more than 10 units past it. The rnd field is set at construction,
 * so it is ready before Start uses it.
 */
using UnityEngine;

public class CarController : MonoBehaviour
{
    [SerializeField] public GameObject player;
    [SerializeField] public Sprite truck1;
    [SerializeField] public Sprite truck2;
    [SerializeField] public Sprite car1;
    [SerializeField] public Sprite car2;
    [SerializeField] public Sprite car3;
    [SerializeField] public Sprite car4;
    [SerializeField] public Sprite car5;
    [SerializeField] public Sprite car6;
    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("car instantiated");

        player = GameObject.Find("Player");

        var sr = GetComponent<SpriteRenderer>();
        // Next(1,9) yields 1 to 8, so each of the eight sprites has a one in eight chance.
        switch(rnd.Next(1,9))
        {
            case 1:
                sr.sprite = truck1;
                break;
            case 2:
                sr.sprite = truck2;
                break;
            case 3:
                sr.sprite = car1;
                break;
            case 4:
                sr.sprite = car2;
                break;
            case 5:
                sr.sprite = car3;
                break;
            case 6:
                sr.sprite = car4;
                break;
            case 7:
                sr.sprite = car5;
                break;
            default:
                sr.sprite = car6;
                break;
        }

        // Next(3,5) yields 3 or 4, the empty road rows that WorldController leaves between its
        // line rows 2 and 5.
        transform.position = new Vector3(transform.position.x, rnd.Next(3,5), transform.position.z);

        GetComponent<Rigidbody2D>().velocity = new Vector2(1, 0);
    }

    System.Random rnd = new System.Random(System.DateTime.Now.ToString().GetHashCode());

    // Update is called once per frame
    void Update()
    {
        // For example, a car at x 40 is destroyed once the player passes x 50.
        if(player.transform.position.x > transform.position.x+10)
        {
            Debug.Log("Car destroyed");
            Destroy(this.gameObject);
        }
    }
}
