/*
 * Launches a bullet upward with one impulse and, on a trigger hit, either removes it at a
 * BulletDestroyer or spends it on a living asteroid for 2 damage.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    [SerializeField] float bulletForce = 2f;

    private Rigidbody2D rb;
    private Asteroids asteroid;

    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        rb.AddForce(new Vector2(0, bulletForce), ForceMode2D.Impulse);
    }

    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if( coll.CompareTag("BulletDestroyer"))
        {
            Destroy(this.gameObject);
            return;
        }

        if (coll.CompareTag("Asteroids"))
        {
            asteroid = coll.GetComponent<Asteroids>();
            // A dying asteroid is ignored, so the bullet passes through it instead of being spent.
            if (asteroid.dying == false)
            {
                asteroid.myLife -= 2;
                asteroid.anim.SetTrigger("Hit");
                Destroy(this.gameObject);
            }
        }

    }

}
