/*
 * Data carrier pairing a car with the type of prop it picked up.
 */
using UnityEngine;

public class GetProp_Data{
	public CarBase car;
	public PropType propType;
}
