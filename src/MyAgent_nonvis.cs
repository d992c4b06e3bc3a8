/*
 * A machine-learning agent that moves by setting its Rigidbody velocity from two continuous
 * actions and observes its own horizontal position. For manual play, the heuristic fills the
 * actions from WASD. At each episode start the agent returns to Start_position, faces -90 degrees
 * about Y, stops moving and resets the shared scene environment.
 */
using UnityEngine;
using Unity.MLAgents;
using Unity.Mathematics;
using Unity.MLAgents.Actuators;
using UnityEngine.InputSystem;
using Unity.MLAgents.Sensors;

public class MyAgent_nonvis : Agent
{
    Rigidbody rb;

    [SerializeField] private float moveSpeed;
    [SerializeField] private float turnSpeed;
    [SerializeField] private Vector3 Start_position;

    void Start()
    {
        rb = GetComponent<Rigidbody>();

    } 

    private void FixedUpdate()
    {
    }
    public override void OnEpisodeBegin()
    {
        transform.localPosition = Start_position;
        transform.localRotation = Quaternion.Euler(new Vector3(0, -90, 0));

        Rigidbody body = GetComponent<Rigidbody>();
        body.linearVelocity = Vector3.zero;
        body.angularVelocity = Vector3.zero;
        // Every agent's episode start resets the first Enviroment_reset found, so buttons and exit
        // are shared state.
        FindFirstObjectByType<Enviroment_reset>().ResetEnvironment();
    }

    public override void OnActionReceived(ActionBuffers actions)
    {
        float forwardMovement = Mathf.Clamp(actions.ContinuousActions[0], -1, 1);
        float sideMovement = Mathf.Clamp(actions.ContinuousActions[1], -1, 1);

        // Traced: actions (1, 1) give a magnitude of about 1.41, clamped to 1, so speed is
        // moveSpeed; actions (0, -0.5) give half of moveSpeed backwards along right.
        Vector3 movementVector = transform.forward * forwardMovement + transform.right * sideMovement;
        // Move the agent using the action.
        rb.linearVelocity = movementVector.normalized * moveSpeed * math.clamp(movementVector.magnitude, -1, 1);
    }
    /// <summary>
    /// Adds exactly two floats per decision, the world x and z of the body; height is left out.
    /// Both log calls run on every collection.
    /// </summary>
    public override void CollectObservations(VectorSensor sensor)
    {
        Debug.Log("CollectObservations called");
        Debug.Log(rb);
        sensor.AddObservation(rb.position.x);
        sensor.AddObservation(rb.position.z);
    }

    public override void Heuristic(in ActionBuffers actionsOut)
    {
        var move = actionsOut.ContinuousActions;
        // With no keys pressed both actions stay 0; when opposing keys are held, D and S win
        // because they are checked later.
        Vector2 moveDirection = Vector2.zero;
        if (Keyboard.current.aKey.isPressed) moveDirection.x = -1;
        if (Keyboard.current.dKey.isPressed) moveDirection.x = 1;
        if (Keyboard.current.wKey.isPressed) moveDirection.y = 1;
        if (Keyboard.current.sKey.isPressed) moveDirection.y = -1;
        move[0] = moveDirection.y;
        move[1] = moveDirection.x;
    }
}
