/*
 * Adds nothing beyond MoveEffect; its constructor only calls base.
 */
using UnityEngine;

public class ForwardAndBack : MoveEffect
{
    public ForwardAndBack()
        :base()
	{}
}
