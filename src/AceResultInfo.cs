/*
 * Gathers one play's results: score, maximum score, per-judgement counts in a nested Param, best
 * combo, rank and a tension rate. clear() zeroes them in place and sets the rank to E.
 */
using UnityEngine;

public class AceResultInfo{
	int m_score;
	int m_maxScore;
	Param m_num = new Param();
	int m_maxCombo;
	eRank m_rank;
	float m_tension;
	
	public class Param{
		int m_great;
		int m_good;
		int m_bad;
		int m_miss;
		
		public int greatValue{
			set{	m_great = value;}
			get{	return m_great;}
		}

		
		public int goodValue{
			set{	m_good = value;}
			get{	return m_good;}
		}
		
		
		public int missValue{
			set{	m_miss = value;}
			get{	return m_miss;}
		}
		
		public int badValue{
			set{	m_bad = value;}
			get{	return m_bad;}
		}
		
		/// <summary>
		/// Arguments go great, good, bad, miss, which is the same order the fields are declared in.
		/// </summary>
		public void SetValue(int greatValue, int goodValue, int badValue, int missValue){
			this.greatValue = greatValue;
			this.goodValue = goodValue;
			this.missValue = missValue;
			this.badValue = badValue;
		}
		
		public void clear()
		{
			m_great = 0;
			m_good = 0;
			m_miss = 0;
			m_bad = 0;
		}
	}
	
	public int scoreValue
	{
		set{	m_score = value;}
		get{	return m_score;}
	}
	
	public int maxScoreValue
	{
		set{	m_maxScore = value;}
		get{	return m_maxScore;}
	}

	/// <summary>
	/// The setter swaps in another Param object, and clear() later resets whichever instance is
	/// held, so anything sharing that object also sees the zeros.
	/// </summary>
	public Param numValue
	{
		set{	m_num = value;}
		get{	return m_num;}
	}

	public int maxComboValue
	{
		set{	m_maxCombo = value;}
		get{	return m_maxCombo;}
	}
	
	public eRank rankValue
	{
		set{	m_rank = value;}
		get{	return m_rank;}
	}

	public float tensionRateValue
	{
		set{	m_tension = value;}
		get{	return m_tension;}
	}
	public void clear()
{
	m_score=0;
	m_maxScore=0;
	m_maxCombo=0;
	
	m_num.clear();
	
	m_rank = eRank.E;
	m_tension=0;
}
}
