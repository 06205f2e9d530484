using System;

namespace GameHost
{
	public static class Program
	{
		public static void Main(string[] args)
		{
		}
	}
}
