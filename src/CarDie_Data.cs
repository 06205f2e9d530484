/*
 * Data carrier pairing the car that dealt a hit with the car that died.
 */
using UnityEngine;

public class CarDie_Data{
	public CarBase hitCar;
	public CarBase deadCar;
}
