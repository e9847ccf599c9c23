// Stand-in for the standard assets' CharacterMotor (outside code): it moves its transform along
// inputMoveDirection at a walking speed each frame; there is no physics, so nothing collides.
using UnityEngine;

public class CharacterMotor : MonoBehaviour
{
    public Vector3 inputMoveDirection = Vector3.zero;
    public CharacterMotorMovement movement = new CharacterMotorMovement();
    public CharacterMotorMovingPlatform movingPlatform = new CharacterMotorMovingPlatform();

    void Update()
    {
        movement.velocity = inputMoveDirection * movement.maxForwardSpeed;
        transform.position += movement.velocity * Time.deltaTime;
    }
}

public class CharacterMotorMovement
{
    /// <summary>Metres a second at full input.</summary>
    public float maxForwardSpeed = 1.5f;
    public Vector3 velocity;
}

public class CharacterMotorMovingPlatform
{
    public Vector3 platformVelocity;
}
