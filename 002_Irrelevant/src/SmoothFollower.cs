/// <summary>
/// Smooths a stream of target positions into a following position with its own velocity. Each
/// Update estimates the target's velocity from its last two samples and aims at the new target plus
/// that velocity times prediction. It blends the stored velocity toward the offset to that aim by v
/// = min(1, deltaTime / smoothingTime), then moves the position by velocity times
/// UnityEngine.Time.deltaTime. With smoothingTime 0.5 and deltaTime 0.1, v is 0.2, keeping 80% of
/// the old velocity. deltaTime must be positive. Passing reset true snaps to the target and zeroes
/// velocity; without it, the first call measures from the origin.
/// </summary>
public class SmoothFollower{
    //position
    private UnityEngine.Vector3 targetPosition; //prior position
    private UnityEngine.Vector3 position; //predicted position
    //velocity
    private UnityEngine.Vector3 velocity;
    //params
    private float smoothingTime;
    private float prediction;

    public SmoothFollower(float smoothingTime) {
        this.targetPosition = UnityEngine.Vector3.zero;
        this.position = UnityEngine.Vector3.zero;
        this.velocity = UnityEngine.Vector3.zero;
        this.smoothingTime = smoothingTime;
        this.prediction = 1;
    }

    public SmoothFollower(float smoothingTime, float prediction) {
        this.targetPosition = UnityEngine.Vector3.zero;
        this.position = UnityEngine.Vector3.zero;
        this.velocity = UnityEngine.Vector3.zero;
        this.smoothingTime = smoothingTime;
        this.prediction = prediction;
    }

    //update without resetting
    public UnityEngine.Vector3 Update(UnityEngine.Vector3 targetPositionNew, float deltaTime) {
        //calculate predicted velocity
        UnityEngine.Vector3 predictedVelocity = (targetPositionNew - targetPosition) / deltaTime;
        this.targetPosition = targetPositionNew;
        float v = UnityEngine.Mathf.Min(1, deltaTime/this.smoothingTime);
        this.velocity = this.velocity*(1-v) + ((this.targetPosition + predictedVelocity*prediction - this.position)*v);
        this.position += this.velocity*UnityEngine.Time.deltaTime;
        return this.position;
    }

    //update with an option to reset
    public UnityEngine.Vector3 Update(UnityEngine.Vector3 targetPositionNew, float deltaTime, bool reset) {
        if (reset == true) {
            this.targetPosition = targetPositionNew;
            this.position = targetPositionNew;
            velocity = UnityEngine.Vector3.zero;
            return this.position;
        }
        else {
            return Update(targetPositionNew, deltaTime);
        }
    }

    public UnityEngine.Vector3 GetPosition() {
        return this.position;
    }

    public UnityEngine.Vector3 GetVelocity() {
        return this.velocity;
    }
}
