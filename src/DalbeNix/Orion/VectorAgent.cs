/*
 * Edits a Vector3 member through input fields, each tagged Value1 to Value4 for X, Y, Z and Count.
 * Load labels each field, sets its validation, fills X, Y and Z from the current vector, and hooks
 * end-of-edit to Compile. Compile reads every field into x, y, z and count, then writes the new
 * Vector3.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
using Telbetor.Mayo.Dto;
namespace DalbeNix.Orion
{
	public class VectorAgent : Agent
	{

		public InputFieldAgent[] inputs;
		public float x;
		public float y;
		public float z;
		public int count;
		public void Clear()
		{
			count = 0;
			x = 0;
			y = 0;
			z = 0;
		}
		public override void Load()
		{
			Clear();
			for (int i = 0; i < inputs.Length; ++i)
			{
				InputFieldAgent input = inputs[i];
				string placeholder = "";
				if (input.value == Telbetor.Mayo.Dto.Value.Value1)
					placeholder = "X";
				else if (input.value == Telbetor.Mayo.Dto.Value.Value2)
					placeholder = "Y";
				else if (input.value == Telbetor.Mayo.Dto.Value.Value3)
					placeholder = "Z";
				else if (input.value == Telbetor.Mayo.Dto.Value.Value4)
					placeholder = "Count";
				input.transform.GetChild(0).GetComponent<Text>().text = placeholder;
				if (placeholder != "Count")
				{
					input.GetComponent<InputField>().characterValidation = InputField.CharacterValidation.Decimal;
					// "XYZ".IndexOf gives 0, 1 or 2 for the Vector3 indexer; an empty placeholder
					// gives 0, the X component. Invariant culture keeps "." as the decimal mark.
					input.GetComponent<InputField>().text = ((Vector3)Value())["XYZ".IndexOf(placeholder)].ToString(CultureInfo.InvariantCulture);
				}
				else
				{
					input.GetComponent<InputField>().characterValidation = InputField.CharacterValidation.Integer;
				}
				input.GetComponent<InputField>().onEndEdit.AddListener(c =>
				{
					Compile();
				});
			}
		}
		public void Compile()
		{
			// Clearing first makes empty fields count as zero: X "2", Y empty and Z "3" write (2,
			// 0, 3).
			Clear();
			for (int i = 0; i < inputs.Length; ++i)
			{
				InputFieldAgent input = inputs[i];
				string str = input.GetComponent<InputField>().text;
				if (str != "")
				{
					if (input.value == Telbetor.Mayo.Dto.Value.Value1)
						x = MayoParser.ToFloat(str);
					else if (input.value == Telbetor.Mayo.Dto.Value.Value2)
						y = MayoParser.ToFloat(str);
					else if (input.value == Telbetor.Mayo.Dto.Value.Value3)
						z = MayoParser.ToFloat(str);
					else if (input.value == Telbetor.Mayo.Dto.Value.Value4)
						count = MayoParser.ToInt(str);
				}
			}
			// Count is parsed into the field but is not part of the written vector.
			Write(new Vector3(x, y, z));
		}
	}
}
