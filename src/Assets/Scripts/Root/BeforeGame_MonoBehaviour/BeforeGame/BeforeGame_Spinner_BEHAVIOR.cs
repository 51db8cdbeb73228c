/*
 * Spins the attached UI element clockwise at a steady rate, for use as a loading indicator.
 */
using UnityEngine;

public class BeforeGame_Spinner_BEHAVIOR : MonoBehaviour

{

    private RectTransform rectComponent;

    private float rotateSpeed = 200f;



    void Start()

    {

        this.rectComponent = GetComponent<RectTransform>();

    }



    // Update is called once per frame

    void Update()

    {

        // A negative z turns it clockwise: 200 × 1.2 = 240 degrees per second, scaled by deltaTime
        // so the speed does not depend on frame rate.
        this.rectComponent.Rotate(0f, 0f, -this.rotateSpeed * Time.deltaTime * 1.2f);

    }

}
