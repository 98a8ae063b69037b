/*
 * Declares callback delegates and an input interface whose handlers take a message and return
 * OpState.
 */
using UnityEngine;

public delegate void CallBackEventHandler();
public delegate void OnEffectEndDo();
public delegate OpState Op(string msg);

public interface IOperation
{
	void OpStateMonitor();
	OpState OpLeft(string msg);
	OpState OpRight(string msg);
	OpState OpUp(string msg);
	OpState OpDown(string msg);
	OpState OpPropAbsorb(string msg);
}
