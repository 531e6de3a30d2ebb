using UnityEngine;

public class ClockWall : MonoBehaviour {

    private SliderJoint2D slider;
    private JointMotor2D motor;

    void Start(){
        slider  = GetComponent<SliderJoint2D>();
    }

    void Update(){
        // The motor reverses when the local y goes past either slider limit.
        if (transform.localPosition.y > slider.limits.max || transform.localPosition.y < slider.limits.min){
            motor = slider.motor;
            // JointMotor2D is a struct, so it is copied, changed and assigned back.
            motor.motorSpeed = -slider.motor.motorSpeed;

            slider.motor = motor;
        }
    }

}
