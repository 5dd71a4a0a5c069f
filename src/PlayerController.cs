/*
 * Moves the player right at a slowly rising speed, lets vertical input steer it, and loads the
 * gameover scene on touching a car.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour
{
    public float speed;
    public Rigidbody2D rb;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        speed = 1;
    }
    void Update()
    {
        // Speed rises by a third per second from 1 to 3 (about 6 seconds), then by a tenth per
        // second up to 10 (about 70 seconds), then by a hundredth per second.
        if (speed < 3)
        {
            speed = speed + (Time.deltaTime / 3);
        }
        else if (speed >= 3 && speed < 10)
        {
            speed = speed + (Time.deltaTime / 10);
        }
        else
        {
            speed = speed + (Time.deltaTime / 100);
        }

        float moveInput = Input.GetAxis("Vertical") * 2.5f;

        rb.velocity = new Vector2(speed, moveInput);
    }

    void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "Car")
        {
            Debug.Log("Crash!");
            SceneManager.LoadScene("gameover");
        }
    }
}
