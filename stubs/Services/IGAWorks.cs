// Stand-in for the IGAWorks analytics SDK: the calls are recorded, nothing is sent.
using System;
using System.Collections.Generic;

public class IGAWorks
{
	static IGAWorks s_instance;
	public static IGAWorks Instance
	{
		get
		{
			if (s_instance == null)
				s_instance = new IGAWorks();
			return s_instance;
		}
	}

	/// <summary>The product ids passed to IAPCheck, in order.</summary>
	public readonly List<string> iapChecks = new List<string>();

	public void IAPCheck(string productId)
	{
		iapChecks.Add(productId);
		Console.WriteLine("[igaworks] purchase " + productId);
	}
}
