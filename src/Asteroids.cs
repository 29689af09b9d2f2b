/*
 * Spins an asteroid until its life hits zero, then freezes its physics, triggers the death
 * animation and sets dying, which ends the spin and contact damage. Destroy adds one to the shared
 * score before removing it.
 */
using UnityEngine;

public class Asteroids : MonoBehaviour
{
    public Animator anim;
    public int myLife = 10;

    [SerializeField] Rigidbody2D rb;
    [SerializeField] GameManager gameManager;
    public bool dying;
    [SerializeField] AudioSource explosingSound;
    [SerializeField] Player player;

    private void Start()
    {
        anim = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
        gameManager = FindObjectOfType<GameManager>();
        player = FindObjectOfType<Player>();
    }

    void Update()
    {
        if (dying == false)
            transform.Rotate(new Vector3(0,0,0.5f));

        // Bullets take 2 per hit, so the default life of 10 runs out on the fifth hit.
        if (myLife <= 0)
        {
            rb.isKinematic = true;
            anim.SetTrigger("Death");
            dying = true;
        }
    }

    public void OnDying()
    {
        explosingSound.Play();
    }

    public void Destroy()
    {
        gameManager.score += 1;
        Destroy(this.gameObject);
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if( coll.CompareTag("Player") && dying == false )
        {
            player.myLife--;
            player.anim.SetTrigger("Hit");
        }

    }
}
