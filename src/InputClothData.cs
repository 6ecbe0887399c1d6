/*
 * Reads two XML tables from Resources and copies them into clothManager's clothItemInfo entries by
 * row position, so row i of each table fills entry i. Input_ClothMaterialData turns each row's six
 * item and count attribute pairs into code and count arrays, then resolves each material code
 * through materialManager. Input_ClothData copies nine cost, time, exp and sales values per row.
 * Each reader loads a TextAsset named by the path and expects a root element with that same name.
 * A missing or non-numeric attribute stops the load with a parse exception.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Xsl;
//엑셀 컬럼명을 맞춰 줘야한다.
public class ClothMaterial
{
	//재료코드, 개수
	public Dictionary<int, int> countDic = new Dictionary<int,int>();
}

/// <summary>
/// Holds one row of the cloth data table, with each value parsed from the XML attribute of the same
/// name.
/// </summary>
public class ClothData
{
    
    
	public double designCost;
	public double designExp;
	public float makingTime;
	public double userMakingExp;
	public double characterMakingExp;
    public double salesWorkload;
	public double userSalesExp;
	public double characterSalesExp;
	//판매 골드
	public double salesCost;
}
public class InputClothData : MonoBehaviour
{
    [Header("Scripts")]
    public ClothManager clothManager;

	[Header("lists")]
	public List<ClothMaterial> clothMaterialList = new List<ClothMaterial>(); 
	public List<ClothData> clothDataList = new List<ClothData>();

	public List<ClothMaterial> ReadClothMaterial(string filePath)
	{
		TextAsset Data = (TextAsset)Resources.Load(filePath, typeof(TextAsset));
		XmlDocument xmlDoc = new XmlDocument();
		// With no resolver, the parser does not fetch external entities or DTDs.
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml(Data.text);
		// The indexer returns the document's child element with this name, so the XML root must be
		// named exactly like the resource path.
		XmlElement xmlelement = xmlDoc[filePath];
		
		List<ClothMaterial> clothMaterialList = new List<ClothMaterial>();
		
		string tempStr = string.Empty;
		// These arrays are shared by all rows; each pass overwrites all six slots before they are
		// read.
		int[] itemCodes = new int[6];
		int[] counts = new int[6];
		foreach (XmlElement node in xmlelement.ChildNodes)
		{
			ClothMaterial clothMaterial = new ClothMaterial();
			
			// Indexes 0 to 5 read item0 to item5, and indexes 6 to 11 read count0 to count5.
			for (int i = 0; i < 12; i++)
			{
				if (i < 6)
				{
					tempStr = "item" + i;
					itemCodes[i] = int.Parse(node.GetAttribute(tempStr));
				}
				else
				{
					tempStr = "count" + (i - 6);
					counts[i-6] = int.Parse(node.GetAttribute(tempStr));
				}
			}
			//자료 넣기
			for (int i = 0; i < 6; i++)
			{
				// Dictionary.Add throws if a row lists the same item code twice, so the six codes
				// in one row must all differ.
				clothMaterial.countDic.Add(itemCodes[i], counts[i]);
			}
			
			clothMaterialList.Add(clothMaterial);
		}
		return clothMaterialList;
	}

    public List<ClothData> ReadClothData(string filePath) {
        TextAsset Data = (TextAsset)Resources.Load(filePath, typeof(TextAsset));
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(Data.text);
        XmlElement xmlelement = xmlDoc[filePath];
        
        List<ClothData> clothDataList = new List<ClothData>();
        
        string tempStr = string.Empty;
        
        foreach (XmlElement node in xmlelement.ChildNodes)
        {
            ClothData clothData = new ClothData();
            
            clothData.designCost = double.Parse(node.GetAttribute("designCost"));
            clothData.designExp = double.Parse(node.GetAttribute("designExp"));
            clothData.makingTime = float.Parse(node.GetAttribute("makingTime"));
            clothData.userMakingExp = double.Parse(node.GetAttribute("userMakingExp"));
            clothData.characterMakingExp = double.Parse(node.GetAttribute("characterMakingExp"));
            clothData.salesWorkload = double.Parse(node.GetAttribute("salesWorkload"));
            clothData.userSalesExp = double.Parse(node.GetAttribute("userSalesExp"));
            clothData.characterSalesExp = double.Parse(node.GetAttribute("characterSalesExp"));
            clothData.salesCost = double.Parse(node.GetAttribute("salesCost"));
   
            clothDataList.Add(clothData);
        }
        return clothDataList;
    }

	public void Input_ClothMaterialData() 
	{
		clothMaterialList = ReadClothMaterial("inputClothData");

		int[] itemCodes, needs;	//임시 변수

		// index is the write position in the two arrays and is reset to 0 after each row, so codes
		// and counts stay paired by position.
		int index = 0;
		for(int i = 0; i < clothMaterialList.Count; i++)
		{
			//재료 정보 리스트 개수만큼 생성
			itemCodes = new int[clothMaterialList[i].countDic.Count];
			needs = new int[clothMaterialList[i].countDic.Count];
			//재료 정보 리스트 삽입
			foreach(KeyValuePair<int,int> pair in clothMaterialList[i].countDic)
			{
				itemCodes[index] = pair.Key;
				needs[index] = pair.Value;

				index ++;
			}
			index = 0;

			// Row i goes to clothItemInfo[i], so the row order must follow the cloth codes, and
			// clothItemInfo needs at least as many entries as there are rows.
			clothManager.clothItemInfo[i].SetClothMaterials(itemCodes, needs);

			for(int j = 0;j< clothManager.clothItemInfo[i].needMaterialCodes.Length; j++)
			{
                // Stores, beside each needed material code, the index materialManager returns for
                // that code.
                clothManager.clothItemInfo[i].needMaterialIndex[j] = clothManager.materialManager.MaterialIndex(clothManager.clothItemInfo[i].needMaterialCodes[j]);
			}
			
		}
	}

	public void Input_ClothData()
    {
        //설계 비용, 경험치
        //제작 시간, 유저 경험치, 캐릭터 경험치
        //재료 품목, 개수 
        //판매 업무량, 유저 경험치, 캐릭터 경험치, 판매 골드

        clothDataList = ReadClothData("clothData");

        // Uses the same row-to-entry mapping as the material table; only the nine numeric values
        // are copied.
        for (int i = 0; i < clothDataList.Count; i++) {
            clothManager.clothItemInfo[i].designCost = clothDataList[i].designCost;
            clothManager.clothItemInfo[i].designExp = clothDataList[i].designExp;
            clothManager.clothItemInfo[i].makingTime = clothDataList[i].makingTime;
            clothManager.clothItemInfo[i].userMakingExp = clothDataList[i].userMakingExp;
            clothManager.clothItemInfo[i].characterMakingExp = clothDataList[i].characterMakingExp;
            clothManager.clothItemInfo[i].salesWorkload = clothDataList[i].salesWorkload;
            clothManager.clothItemInfo[i].userSalesExp = clothDataList[i].userSalesExp;
            clothManager.clothItemInfo[i].characterSalesExp = clothDataList[i].characterSalesExp;
            clothManager.clothItemInfo[i].salesCost = clothDataList[i].salesCost;

        }
    }
}
