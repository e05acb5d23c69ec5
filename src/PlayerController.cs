/*
 * Moves the body with speed that ramps up and down separately on each axis. FixedUpdate reads the
 * raw input axes, and each axis method recomputes its rates and starts a ramp coroutine. The
 * coroutines change the stored velocities once per fixed step, and FixedUpdate writes both
 * velocities to the Rigidbody2D. The accelerating and decelerating flags are the shared state that
 * stops a second coroutine of the same kind from starting on an axis.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    private Rigidbody2D rb2d;

    public string verticalInputAxis;
    public string horizontalInputAxis;

    private float horizontalVelocity;
    /// <summary>
    /// Speed limit for each direction on this axis; the ramps clamp to plus or minus this value.
    /// </summary>
    public float horizontalVelocityMax;
    private float horizontalAcceleration;
    public float horizontalAccelerationTime; // Time to reach 100% speed, in seconds
    private float horizontalDeceleration;
    public float horizontalDecelerationTime;
    private bool isHorizontalAccelerating;
    private bool isHorizontalDecelerating;

    private float verticalVelocity;
    public float verticalVelocityMax;
    private float verticalAcceleration;
    public float verticalAccelerationTime; // Time to reach 100% speed, in seconds
    private float verticalDeceleration;
    public float verticalDecelerationTime;
    private bool isVerticalAccelerating;
    private bool isVerticalDecelerating;

    // Start is called before the first frame update
    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
    }

    private void FixedUpdate()
    {
        VerticalMovement(Input.GetAxisRaw(verticalInputAxis));
        HorizontalMovement(Input.GetAxisRaw(horizontalInputAxis));


        rb2d.velocity = new Vector2(horizontalVelocity, verticalVelocity);
    }

    void HorizontalMovement(float input)
    {
        // Rates are recomputed every step, so a running coroutine reads the latest value. Example:
        // max 5 and time 0.5 give 10 units per second squared, which is 0.2 per 0.02 s step and
        // reaches 5 in 25 steps. A time of 0 gives an infinite rate, which the clamps turn into an
        // instant jump.
        horizontalDeceleration = horizontalVelocityMax / horizontalDecelerationTime;
        horizontalAcceleration = horizontalVelocityMax / horizontalAccelerationTime;

        if (input != 0)
        {
            // Scaling by the raw input sets the direction: -1 makes the rate negative, and a
            // partial stick value ramps more slowly.
            horizontalAcceleration *= input;
        }

        if (input != 0)
        {
            if (!isHorizontalAccelerating)
            {
                StartCoroutine(AccelerateHorizontalVelocityToMax());
            }
        }
        else
        {
            // Releasing input hands over to the decelerating ramp. Clearing the accelerating flag
            // lets a new acceleration start once input returns.
            if (!isHorizontalDecelerating)
            {
                isHorizontalAccelerating = false;
                isHorizontalDecelerating = true;
                StartCoroutine(DecelerateHorizontalVelocityToZero());
            }
        }
    }

    void VerticalMovement(float input)
    {
        verticalDeceleration = verticalVelocityMax / verticalDecelerationTime;
        verticalAcceleration = verticalVelocityMax / verticalAccelerationTime;

        if (input != 0)
        {
            verticalAcceleration *= input;
        }


        if (input != 0)
        {
            if (!isVerticalAccelerating)
            {
                StartCoroutine(AccelerateVerticalVelocityToMax());
            }
        }
        else
        {
            if (!isVerticalDecelerating)
            {
                isVerticalAccelerating = false;
                isVerticalDecelerating = true;
                StartCoroutine(DecelerateVerticalVelocityToZero());
            }
        }
    }

    IEnumerator AccelerateVerticalVelocityToMax()
    {

        // The ramp ends at the speed limit or when input is released. Already at full speed, the
        // body never runs and the flag stays false, so each step starts a coroutine that ends at
        // once.
        while (Mathf.Abs(verticalVelocity) < verticalVelocityMax && Input.GetAxisRaw(verticalInputAxis) != 0)
        {
            float velocityDelta = verticalAcceleration * Time.fixedDeltaTime;
            verticalVelocity += velocityDelta;
            verticalVelocity = Mathf.Clamp(verticalVelocity, -verticalVelocityMax, verticalVelocityMax);

            // StartCoroutine runs the body up to the first yield immediately, so the flag is set
            // before VerticalMovement's guard checks it on the next step.
            isVerticalAccelerating = true;

            yield return new WaitForFixedUpdate();
        }

        isVerticalAccelerating = false;
    }

    IEnumerator DecelerateVerticalVelocityToZero()
    {

        // Stops as soon as input returns, leaving the velocity where it is for the accelerating
        // ramp to continue from.
        while (Mathf.Abs(verticalVelocity) > 0 && Input.GetAxisRaw(verticalInputAxis) == 0)
        {
            float velocityDelta = verticalDeceleration * Time.fixedDeltaTime;
            if (verticalVelocity > 0)
            {
                verticalVelocity -= velocityDelta;
                verticalVelocity = Mathf.Clamp(verticalVelocity, 0, verticalVelocityMax); // Clamp so it doesn't go negative
            }
            else
            {
                verticalVelocity += velocityDelta;
                verticalVelocity = Mathf.Clamp(verticalVelocity, -verticalVelocityMax, 0); // Clamp so it doesn't go positive
            }

            yield return new WaitForFixedUpdate();
        }

        isVerticalDecelerating = false;
    }



    IEnumerator AccelerateHorizontalVelocityToMax()
    {

        while (Mathf.Abs(horizontalVelocity) < horizontalVelocityMax && Input.GetAxisRaw(horizontalInputAxis) != 0)
        {
                float velocityDelta = horizontalAcceleration * Time.fixedDeltaTime;
                horizontalVelocity += velocityDelta;
                horizontalVelocity = Mathf.Clamp(horizontalVelocity, -horizontalVelocityMax, horizontalVelocityMax);

            isHorizontalAccelerating = true;

            yield return new WaitForFixedUpdate();
        }

        isHorizontalAccelerating = false;
    }

    IEnumerator DecelerateHorizontalVelocityToZero()
    {

      while (Mathf.Abs(horizontalVelocity) > 0 && Input.GetAxisRaw(horizontalInputAxis) == 0)
        {
            float velocityDelta = horizontalDeceleration * Time.fixedDeltaTime;
            if (horizontalVelocity > 0)
            {
                horizontalVelocity -= velocityDelta;
                horizontalVelocity = Mathf.Clamp(horizontalVelocity, 0, horizontalVelocityMax); // Clamp so it doesn't go negative
            }
            else
            {
                horizontalVelocity += velocityDelta;
                horizontalVelocity = Mathf.Clamp(horizontalVelocity, -horizontalVelocityMax, 0); // Clamp so it doesn't go positive
            }

            yield return new WaitForFixedUpdate();
        }

        // Clearing the flag lets HorizontalMovement start another deceleration the next time input
        // is zero.
        isHorizontalDecelerating = false;
    }
}
