/*
 * Adds nothing to PlayerController, so it runs the inherited provider loop unchanged.
 */
using UnityEngine;

public class CarController : PlayerController {

}
