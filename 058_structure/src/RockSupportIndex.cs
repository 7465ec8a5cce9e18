/*
 * Numbers the rock support, geology, leakage and drawing item kinds from 0, then the extra symbol
 * kinds. The names after those reuse existing values.
 */
namespace structure
{
	public enum RockSupportIndex
	{
		/// <summary>
		/// Values come from position, so inserting a member here shifts every later value.
		/// </summary>
		PDRT_UNDEFINED,
		PDRT_SHOTCRETE,
		PDRT_SPRAYEDRIBS,
		PDRT_CONCRETELINING,
		PDRT_HORIZONTALBOLT,
		PDRT_BOLT,
		PDRT_STEELSTRAP,
		PDRT_WIREMESH,
		PDRT_POLYLINEGEOLOGY,
		PDRT_INTERVALGEOLOGY,
		PDRT_INJECTION,
		PDRT_DOCUMENTENTITY,
		PDRT_DRAWINGANNOTATION,
		PDRT_LEAKAGEPOINT,
		PDRT_LEAKAGEAREA,
		PDRT_LEAKAGEINTERVAL,
		PDRT_BLAST,
		PDRT_QINTERVAL,
		PDRT_WATERFROSTINTERVAL,
		PDRT_BACKGROUNDIMAGE,
		PDRT_TUNNELADDON,
		PDRT_DELETEDITEM,
		PDRT_TEST,
		// The plan drawing's further kinds of symbol, which no support type above stands for.
		eLiningBoard,
		/// <summary>
		/// Values carry on after PDRT_TEST at 22: eLiningBoard is 23, this is 24, and
		/// RSI_COLLARAREA_SPOT is 28.
		/// </summary>
		ePowderCharge,
		eWaterLeakageClassI,
		eWaterLeakageClassII,
		eWaterLeakageClassIII,
		RSI_COLLARAREA_SPOT,
		// The support types under the names the rock support and geology screens use.
		LK_NOTAKE = PDRT_UNDEFINED,
		m_rsiShotCrete = PDRT_SHOTCRETE,
		eShotcreteArea = PDRT_SHOTCRETE,
		m_rsiSprayedRibs = PDRT_SPRAYEDRIBS,
		m_rsiCastedConcreteLining = PDRT_CONCRETELINING,
		/// <summary>
		/// Several names share 4 here and 5 below. A switch may list only one of them, since a
		/// repeated constant as a case label does not compile.
		/// </summary>
		m_rsiRockSpilingBoltGroup = PDRT_HORIZONTALBOLT,
		eRockSpilingBoltGroup = PDRT_HORIZONTALBOLT,
		CONSOLES = PDRT_HORIZONTALBOLT,
		m_rsiRockBoltGroup = PDRT_BOLT,
		eAnchorBoltGroup = PDRT_BOLT,
		RSI_Bolt = PDRT_BOLT,
		BOLTS = PDRT_BOLT,
		m_rsiSteelStrap = PDRT_STEELSTRAP,
		eSteelStrapArea = PDRT_STEELSTRAP,
		m_rsiWireMesh = PDRT_WIREMESH,
		eWireMesHarea = PDRT_WIREMESH,
		m_rsiInjection = PDRT_INJECTION,
		eInjectionUnit = PDRT_INJECTION,
		m_rsiLeakagePoint = PDRT_LEAKAGEPOINT,
		m_rsiLeakageArea = PDRT_LEAKAGEAREA,
		m_rsiLeakageInterval = PDRT_LEAKAGEINTERVAL,
		eBlastingSupport = PDRT_BLAST,
		m_rsiWaterFrostInterval = PDRT_WATERFROSTINTERVAL,
		eWaterFrost = PDRT_WATERFROSTINTERVAL
	}
}
