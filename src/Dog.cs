/*
 * Runs a dog sequence each frame based on the dog's position relative to the player. The dog walks
 * left until it is within 2.5 units of the player's x. It then climbs until it is more than 0.15
 * units above the player's y, and then it swaps which sprites show and fades a black overlay in.
 * Each stage is shown by setting SpriteRenderer alpha on the dog, dogBack, heart and dogWalk
 * objects rather than by activating or deactivating them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Dog : MonoBehaviour
{
    public float speed;
    public GameObject player;
    public GameObject dogBack;
    public GameObject heart;
    public GameObject black;
    public GameObject dogWalk;
    // Start is called before the first frame update
    void Start()
    {
        // dogBack starts fully transparent and is shown only during the climbing stage.
        Color objectColor = dogBack.GetComponent<SpriteRenderer>().color;
        objectColor.a = 0f;
        dogBack.GetComponent<SpriteRenderer>().color = objectColor;
    }

    // Update is called once per frame
    void Update()
    {
        // Example: with the player at x = 0, the dog keeps walking while its x is at least 2.5.
        if (transform.position.x >= player.transform.position.x + 2.5f)
        {
            DogMove();
        }
        else
        {
            Color objectColor = dogBack.GetComponent<SpriteRenderer>().color;
            objectColor.a = 1f;
            dogBack.GetComponent<SpriteRenderer>().color = objectColor;

            Color c = this.GetComponent<SpriteRenderer>().color;
            c.a = 0f;
            this.GetComponent<SpriteRenderer>().color = c;
            if (transform.position.y <= player.transform.position.y + 0.15f)
            {
                DogMoveUp();
            }
            else
            {
                Color objectColor1 = dogBack.GetComponent<SpriteRenderer>().color;
                objectColor1.a = 0f;
                dogBack.GetComponent<SpriteRenderer>().color = objectColor1;

                Color c1 = this.GetComponent<SpriteRenderer>().color;
                c1.a = 0f;
                this.GetComponent<SpriteRenderer>().color = c1;

                Color objectColor2 = heart.GetComponent<SpriteRenderer>().color;
                objectColor2.a = 1f;
                heart.GetComponent<SpriteRenderer>().color = objectColor2;

                Color objectColor3 = dogWalk.GetComponent<SpriteRenderer>().color;
                objectColor3.a = 1f;
                dogWalk.GetComponent<SpriteRenderer>().color = objectColor3;

                Fade();
            }
        }
    }

    void DogMove()
    {
        // Moves speed units per second to the left; converting the Vector2 back to a position sets
        // z to 0.
        transform.position = new Vector2(transform.position.x - speed*Time.deltaTime, transform.position.y);
    }

    void DogMoveUp()
    {
        transform.position = new Vector2(transform.position.x, transform.position.y + speed * Time.deltaTime);
    }

    void Fade()
    {
        StartCoroutine(FadeTo(1.0f, 0.8f));
    }

    IEnumerator FadeTo(float aValue, float aTime)
    {
        // The overlay fade begins 1.5 seconds after the call. It then lerps from the overlay's
        // current alpha toward aValue over about aTime seconds.
        yield return new WaitForSeconds(1.5f);
        float alpha = black.GetComponent<SpriteRenderer>().color.a;
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / aTime)
        {
            Color newColor = new Color(1, 1, 1, Mathf.Lerp(alpha, aValue, t));
            black.GetComponent<SpriteRenderer>().color = newColor;
            yield return null;
        }
    }
}
