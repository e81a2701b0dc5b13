/*
 * Rotates the pipe system as if travelling along each curved pipe at a fixed speed, fetching the
 * next pipe when the curve ends and turning the parent world by each new pipe's relative rotation.
 */
using UnityEngine;

public class PlayerForMenu : MonoBehaviour
{
    public PipeSystem pipeSystem;

    public float velocity, rotationVelocity;

    Pipe currentPipe;

    float distanceTraveled, deltaToRotation, systemRotation, worldRotation;

    Transform world;

    void Awake()
    {
        world = pipeSystem.transform.parent;
        // Kept inactive until StartGame, so Update never runs with currentPipe unset.
        gameObject.SetActive(false);
    }

    public void StartGame()
    {
        distanceTraveled = 0f;
        systemRotation = 0f;
        worldRotation = 0f;

        currentPipe = pipeSystem.SetupFirstPipe();
        SetupCurrentPipe();

        gameObject.SetActive(true);
    }

    void Update()
    {
        float delta = velocity * Time.deltaTime;

        systemRotation += delta * deltaToRotation;

        if (Avatar.deathCountdown < 0f)
        {
            distanceTraveled += delta;
        }

        if (systemRotation >= currentPipe.CurveAngle)
        {
            // Overshoot past the curve end goes back to distance with the old pipe's factor, then
            // to degrees with the new one, so no motion is lost.
            delta = (systemRotation - currentPipe.CurveAngle) / deltaToRotation;

            currentPipe = pipeSystem.SetupNextPipe();
            SetupCurrentPipe();

            systemRotation = delta * deltaToRotation;
        }

        pipeSystem.transform.localRotation = Quaternion.Euler(0f, 0f, systemRotation);
    }

    void SetupCurrentPipe()
    {
        // Degrees per unit of distance on the curve's circle; radius 10 gives 360 / 62.83 ≈ 5.73.
        deltaToRotation = 360f / (2f * Mathf.PI * currentPipe.CurveRadius);

        worldRotation += currentPipe.RelativeRotation;

        if (worldRotation < 0f)
        {
            worldRotation += 360f;
        }
        else if (worldRotation >= 360f)
        {
            worldRotation -= 360f;
        }

        world.localRotation = Quaternion.Euler(worldRotation, 0f, 0f);
    }
}
