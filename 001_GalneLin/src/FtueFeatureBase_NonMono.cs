/*
 * Plain base class with only an empty constructor and finalizer.
 */
using UnityEngine;

public class FtueFeatureBase_NonMono {

	public FtueFeatureBase_NonMono()
	{
		
	}

	~FtueFeatureBase_NonMono()
	{
		
	}
}
