/*
 * Reads the movement axes in Update and applies them as velocity in FixedUpdate, fires at most
 * once per shootRate through a coroutine that re-arms canShoot, and shows its life, calling
 * GameOver once life drops to zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class Player : MonoBehaviour
{

    [SerializeField] float speed = 3f;
    private float inputX;
    private float inputY;
    [SerializeField] bool canShoot = true;
    [SerializeField] float shootRate = 1f;
    public int myLife = 3;

    private Rigidbody2D rb;
    [SerializeField] GameObject bulletPrefab;
    [SerializeField] Transform bullerPos;
    [SerializeField] AudioSource shootSound;
    public Animator anim;

    [SerializeField] TMP_Text myLifeText;

    [SerializeField] GameManager gameManager;

    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        shootSound = GetComponent<AudioSource>();
        gameManager = FindObjectOfType<GameManager>();
        anim = GetComponent<Animator>();
    }

    void Update()
    {
        inputX = Input.GetAxisRaw("Horizontal");
        inputY = Input.GetAxisRaw("Vertical");

        if( Input.GetButton("Fire1") && canShoot == true)
        {
            Shoot();
            // Cleared right after firing so a held Fire1 shoots once per shootRate seconds;
            // ShootTimer sets it back.
            canShoot = false;
            shootSound.Play();
            StartCoroutine(ShootTimer());
        }

        
        myLifeText.text = myLife.ToString();
            
        if( myLife <= 0)
        {
            gameManager.GameOver();
        }
    }

    private void FixedUpdate()
    {
        // With keys both raw axes can be 1, so diagonal speed is speed times about 1.41, about
        // 4.24 at the default 3.
        rb.velocity = new Vector2(inputX * speed, inputY * speed);
    }

    void Shoot()
    {
        Instantiate(bulletPrefab, new Vector2(bullerPos.position.x, bullerPos.position.y), Quaternion.identity);
    }

    IEnumerator ShootTimer()
    {
        yield return new WaitForSeconds(shootRate);
        canShoot = true;
    }
}
