/*
 * Fills one VIP benefit row: the description comes from the logic data manager's string storage,
 * and the value is written to the count label and its shadow label.
 */
using UnityEngine;
using UnityEngine.UI;
using DCCore.Logic;
using PelbeLor.Library;

public class UIBenefit : MonoBehaviour
{	
	[SerializeField] private Text m_textTitle;
	[SerializeField] private Text m_textCount;
	[SerializeField] private Text m_textCountShadow;
	
	public void SetBenefit (VipBenefitData data)
	{
		m_textTitle.text = TMonoSingleton<LogicDataManager>.Instance.StringBagStorage.GetString (data.benefit_desc);
		
		string benefitValue = getBenefitValueString (data.benefit_type, data.benefit_value);
		m_textCount.text = benefitValue;
		m_textCountShadow.text = benefitValue;
	}
	
	private string getBenefitValueString (int benefitType, int benefitValue)
	{
		// The "n0" format gives no decimals and culture-specific group separators, so 12345
		// becomes "12,345" under an English culture.
		return benefitValue.ToString ("n0");
	}
	
	public void Display (bool display)
	{
		this.gameObject.SetActive (display);
	}
}
