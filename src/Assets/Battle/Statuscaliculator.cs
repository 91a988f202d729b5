/*
 * Rolls the outcome of one house action against a customer and grades it. It also maps ratios to
 * status bands and the house's SP to a work factor.
 */
using UnityEngine;

public class StatusCaliculator {


	public static Result GetStatus(data.MyChrdata src, Order order){


		data.Customer dst = order.customerdata;

		BehaviorSkill bs = AC.skillmanager.Get(ChrID.HOUSE, order.order) as BehaviorSkill;

		float death = src.calcdeath ();

		// Both damages get a roll between 90% and 110% and are clamped at 0. In dmg2, the skill's
		// defence times the ratio is multiplied by death before it is subtracted.
		float dmg1 = Mathf.Clamp(((bs.attack * Random.Range(0.9f, 1.1f)) * src.GetRatios(bs.type) * death)- (dst.defend(bs.type)),0f, float.MaxValue) ;
		float dmg2 = Mathf.Clamp( ((dst.attack (bs.type) * Random.Range(0.9f, 1.1f)) - (bs.defend * src.GetRatios(bs.type)) * death),0f, float.MaxValue);
		
		bool isHit = Random.value < (0.95f);
		if (!isHit)dmg1 = 0;
		
		bool isCRT = Random.value < (0.1f);
		if (isCRT)dmg1 *= 2f;
		
		TextureList tl = TextureList.NONE;
		
		// Hits below 30% of the customer's max HP count as failures and are zeroed; for example,
		// mhp 100 and dmg1 25 give BATU and 0.
		if(dmg1 / dst.mhp < 0.3f){
			dmg1 = 0;
			tl = TextureList.JUDGEBOX_BATU;
		}else if(dmg1 / dst.mhp < 0.9f){
			tl = TextureList.JUDGEBOX_MARU;
		}else{
			tl = TextureList.JUDGEBOX_NIJYUMARU;

		}
		
		return new Result (isHit, isCRT, tl, dmg1, dmg2, !(death == 1));

		
	}
	
	public static STATUS toSTATUS(float p){
		
		// The checks run from low to high, so 0.6 gives NORMAL and 1.0 or more gives EXCELLENT.
		if(p < 0.25f)return STATUS.DEAD;
		if(p < 0.50f)return STATUS.BAD;
		if(p < 0.75f)return STATUS.NORMAL;
		if(p < 1.00f)return STATUS.GOOD;
		return STATUS.EXCELLENT;
		
	}

	//メイドがやる気なくす係数
	public static float SPRatio{
		get{
			float r = AC.House.sp / AC.House.msp;
			// For example, sp 25 of msp 100 is 0.25, which gives 0.7.
			if(r < 0.3){
				return 0.7f;
			}else{
				return 1f;
			}
		}
	}



	public enum STATUS{
		DEAD =0, BAD=1, NORMAL=2, GOOD=3, EXCELLENT=4
	}
	public class Result{

		public bool isHit;
		public bool isCRT;
		public float dmg1;
		public float dmg2;
		public bool isBlack;
		
		public TextureList result ;

		public Result(bool h, bool c, TextureList r, float d1, float d2, bool black){

			isHit = h;
			isCRT = c;
			isBlack = black;
			dmg1 = d1;
			dmg2 = d2;
			result = r;
			
		}

		public override string ToString ()
		{
			return string.Format ("[Result] result {0} isHit {1} isCRT {2} dmg1 {3} dmg2 {4}", result, isHit, isCRT, dmg1, dmg2);
		}

	}
}
