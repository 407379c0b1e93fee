/*
 * Returns capacity distinct random ints from minValue up to but not including maxValue, in the
 * order drawn, skipping any repeats.
 */
using UnityEngine;
using System.Collections.Generic;
public static class RandoNos  {

	public static int[] FillArray(int minValue, int maxValue, int capacity)
	{
		  List<int> list = new List<int>();
		  
		list.Capacity = capacity; 
		
		while(list.Count != capacity)
		{
			
			System.Random random = new System.Random();
		
			int value = random.Next(minValue, maxValue);
			
			if(!list.Contains(value))
			{
				list.Add(value);    
            
		}
		
		}
		
		return list.ToArray();
	}
}
