using UnityEngine;

public class ClockWall : MonoBehaviour {

    private SliderJoint2D slider;
    private JointMotor2D motor;

    void Start(){
        slider  = GetComponent<SliderJoint2D>();
    }

    void Update(){
        // Past either slider limit the motor turns back toward the other one; it keeps that way
        // while still past it.
        if (transform.localPosition.y > slider.limits.max || transform.localPosition.y < slider.limits.min){
            motor = slider.motor;
            // JointMotor2D is a struct, so it is copied, changed and assigned back.
            motor.motorSpeed = transform.localPosition.y > slider.limits.max ? -Mathf.Abs(slider.motor.motorSpeed) : Mathf.Abs(slider.motor.motorSpeed);

            slider.motor = motor;
        }
    }

}
