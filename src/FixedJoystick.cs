/*
 * Uses the Joystick base behaviour unchanged and adds nothing of its own.
 */
using UnityEngine;

public class FixedJoystick : Joystick
{
    
}
