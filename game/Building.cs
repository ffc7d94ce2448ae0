/*
 * Holds a building's kind: shop, food bar, windmill or one of five crop farms.
 */
using UnityEngine;
public class Building {
	public BuildingType buildingType;
	public enum BuildingType{		
		SHOP,FOODBAR,WINDMILL,WHEAT_FARM,WATERMELONE_FARM,PUMPKIN_FARM,CORN_FARM,CARROT_FARM
	}

}
