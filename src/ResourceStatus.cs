using UnityEngine;
using System.Runtime;
 

/// <summary>
/// Declares four resource load stages numbered 0 to 3.
/// </summary>
public enum ResourceStatus{
	RS_INIT 	= 0,
	RS_LOADING	= 1,
	RS_LOADED	= 2,
	RS_FINI		= 3,
}
