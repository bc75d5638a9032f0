/*
 * Each frame, copies braking from two reference wheels onto four trailer wheels and spins each
 * wheel's visual to match its physics speed.
 */
using UnityEngine;

public class TrailerScript : MonoBehaviour
{
    public WheelCollider reference_RL;
    public WheelCollider reference_RR;
    public WheelCollider RL1;
    public WheelCollider RL2;
    public WheelCollider RR1;
    public WheelCollider RR2;
    public Transform RL1_Transform;
    public Transform RL2_Transform;
    public Transform RR1_Transform;
    public Transform RR2_Transform;

    void Start()
    {

    }

    void Update()
    {
        // Each side follows its own reference, so uneven braking between left and right carries
        // over.
        RL1.brakeTorque = reference_RL.brakeTorque;
        RL2.brakeTorque = reference_RL.brakeTorque;
        RR1.brakeTorque = reference_RR.brakeTorque;
        RR2.brakeTorque = reference_RR.brakeTorque;

        // rpm/60 × 360 × deltaTime gives degrees this frame, e.g. 60 rpm at 0.02 s turns 7.2°.
        RL1_Transform.Rotate(0, (RL1.rpm / 60) * 360 * Time.deltaTime, 0);
        RL2_Transform.Rotate(0, (RL2.rpm / 60) * 360 * Time.deltaTime, 0);
        RR1_Transform.Rotate(0, -(RR1.rpm / 60) * 360 * Time.deltaTime, 0);
        RR2_Transform.Rotate(0, -(RR2.rpm / 60) * 360 * Time.deltaTime, 0);
    }

}
