/*
 * Moves the object up and down between yInitPos - lowerLimit and yInitPos + higherLimit, by
 * moveSpeed per physics step, starting downward when startInverse is set.
 */
using UnityEngine;

public class LaserBaseController : MonoBehaviour {

	public float moveSpeed = 0.002f;
	
	public bool startInverse = false;

	public float lowerLimit;
	public float higherLimit;

	public bool canMove = true;
	
	private bool isMovingUp= true;
	private float up;
	private float down;
	private float yInitPos;
	// Use this for initialization
	void Start () {
		this.yInitPos = this.transform.position.y;

		if(startInverse){
			isMovingUp = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void FixedUpdate () {
		float yPos = this.transform.position.y;
		float up = yInitPos + higherLimit;
		float down = yInitPos - lowerLimit;
		this.down = lowerLimit;
		if(canMove){
			if(isMovingUp){
						// With a start y of 1, both limits at 0.5 and speed 0.002, the object runs
						// between 0.5 and 1.5, about 500 steps each way; the turning step itself
						// does not move.
						if(yPos < up){
								yPos+=moveSpeed;
						}else{
								isMovingUp = false;
						}
				}else{
						if(yPos > down){
								yPos -= moveSpeed;
						}else{
								isMovingUp = true;
						}
				}
		}

		this.transform.position = new Vector3(this.transform.position.x, yPos, this.transform.position.z);

	}
		
}
