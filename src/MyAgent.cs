/*
 * A machine-learning agent that moves by setting its Rigidbody velocity from two continuous
 * actions. For manual play, the heuristic fills those actions from WASD. At each episode start the
 * agent returns to Start_position, faces -90 degrees about Y, stops moving and resets the shared
 * scene environment.
 */
using UnityEngine;
using Unity.MLAgents;
using Unity.Mathematics;
using Unity.MLAgents.Actuators;
using UnityEngine.InputSystem;

public class MyAgent : Agent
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
        // Every agent that starts an episode resets the first Enviroment_reset found, so all
        // agents share one set of buttons and one exit.
        FindFirstObjectByType<Enviroment_reset>().ResetEnvironment();
    }

    public override void OnActionReceived(ActionBuffers actions)
    {
        float forwardMovement = math.clamp(actions.ContinuousActions[0], -1, 1);
        float sideMovement = math.clamp(actions.ContinuousActions[1], -1, 1);

        // forward and right are orthogonal unit vectors, so actions (1, 1) give a magnitude of
        // about 1.41, which is clamped to 1 and keeps diagonal speed at moveSpeed; actions (0.5,
        // 0) give 0.5 times moveSpeed.
        Vector3 movementVector = transform.forward * forwardMovement + transform.right * sideMovement;
        // Move the agent using the action.
        rb.linearVelocity = movementVector.normalized * moveSpeed * math.clamp(movementVector.magnitude, -1, 1);
    }

    public override void Heuristic(in ActionBuffers actionsOut)
    {
        var move = actionsOut.ContinuousActions;
         // The vector starts at zero, so with no keys pressed both actions are 0 and the agent
         // stops.
         Vector2 moveDirection = Vector2.zero;
        if (Keyboard.current.aKey.isPressed) moveDirection.x = -1;
        // D is checked after A, so holding both gives +1; in the same way S wins over W.
        if (Keyboard.current.dKey.isPressed) moveDirection.x = 1;
        if (Keyboard.current.wKey.isPressed) moveDirection.y = 1;
        if (Keyboard.current.sKey.isPressed) moveDirection.y = -1;
        move[0] = moveDirection.y;
        move[1] = moveDirection.x;
    }
}
