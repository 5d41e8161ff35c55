/*
 * At start, broadcasts one Cd table to the setCd receivers and one Cl table to the setCl receivers
 * on this object and its children. Unlike the other profiles, these values are given to five
 * decimals in Cd and three in Cl. No lift factor is sent.
 */
using UnityEngine;

public class SimNACA_TsAGI_S12 : MonoBehaviour
{
	
	private float[] Cd = new float[]{0.25154f,0.22856f,0.21304f,0.19137f,0.17480f,0.16240f,0.14504f,
	0.13269f,0.11963f,0.10787f,0.13225f,0.11389f, 0.09609f,0.08461f,0.07229f,
	0.06114f,0.05144f,0.04508f,0.03953f,0.03811f,0.03153f,0.02841f,0.00756f,0.00447f,
	0.00484f,0.00533f,0.03000f,0.03399f,0.04159f,0.04297f,0.04861f,0.05692f,
	0.06457f,0.07626f,0.09004f,0.10453f,0.11921f,0.13615f,0.15872f,0.18094f,
	0.14593f,0.15819f,0.17356f,0.19090f,0.20986f,0.22765f,0.24405f
	};
		
	private float[] Cl = new float[]{-0.015f,-0.017f,-0.019f,-0.022f,-0.025f,
	-0.030f,-0.035f,-0.041f,-0.049f,-0.059f,-0.071f,-0.088f, -0.109f,-0.136f,
	-0.171f,-0.213f,-0.258f,-0.298f,-0.316f,-0.279f,
	-0.242f,-0.162f,-0.093f, 0.019f, 0.130f, 0.242f, 0.281f,
	0.353f, 0.395f, 0.394f, 0.355f, 0.298f, 0.240f, 0.190f,
	0.150f, 0.119f, 0.095f, 0.077f, 0.063f, 0.052f, 0.044f,
	0.037f, 0.031f, 0.027f, 0.023f, 0.020f, 0.018f 
	};
	
	
	// Use this for initialization
	void Start ()
	{
	
		// Cd is sent before Cl, the same order the other profile components use.
		BroadcastMessage("setCd",Cd);
		BroadcastMessage("setCl",Cl);
	
	}
	
}
