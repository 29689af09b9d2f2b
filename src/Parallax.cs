/*
 * Scrolls the Image material's texture offset by the X and Y speeds times deltaTime, so scrolling
 * is frame-rate independent and stops while time is paused.
 */
using UnityEngine;
using UnityEngine.UI;

public class Parallax : MonoBehaviour
{
    [SerializeField] Image image;
    [SerializeField] float speedParallaxY;
    [SerializeField] float speedParallaxX;

    private void Start()
    {
        image = GetComponent<Image>();
    }

    void Update()
    {
        image.material.mainTextureOffset += new Vector2(speedParallaxX * Time.deltaTime, speedParallaxY * Time.deltaTime);
    }
}
