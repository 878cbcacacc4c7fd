unsafe partial class Module1 {
	/// <summary>
	/// Stores the line id and info pointer in the line record and sets its counters, buffer
	/// lengths, flags and timing values to their starting values; always returns 0.
	/// </summary>
	internal static int Init_hli_OneLine(LINEINFOtag* hli, APPINFOtag* hAppInfo, int iLineId)
	{
		hli->lineId = iLineId;
		hli->hAppInfo_OLD = hAppInfo;

		hli->pingTestFromUser = 0;

		hli->g7231Alaw = 0;

		hli->m_additionalValueConfigCount = 0;
		hli->supDelPwd = 0;
		hli->m_miUrl_length = 0;

		hli->reportStatusEveryMsgReceived = -5;
		hli->sendDataBuff_len = 0;
		hli->sendData_ctl = 0;

		hli->rcvDataBufLen = 0;

		hli->recentlyClosed_callMode = 0;
		hli->isMoreMsgReceived = 0;

		// speed
		hli->speed = 300;
		hli->jitter_max = 2000;
		hli->jitter_init = 500;
		hli->udp_time_out = 10000;
		hli->jitter_activity_timeout = 2000;

		hli->wNewReceivedTextMsgTag = 0;

		hli->openCloseLogicalAckRequestTime = 20;

		*(int*)((byte*)hli + 13316) = 0;
		*(int*)((byte*)hli + 13312) = 0;
		*(int*)((byte*)hli + 13320) = 0;

		return 0;
	}

	internal static int Trace_ErrorInfo(int iDev)
	{
		// Forwards to the four-argument overload, passing zero for the three extra arguments.
		return Trace_ErrorInfo(iDev, 0, 0, 0);
	}

	internal static int OneLineCleanup(LINEINFOtag* hli)
	{
		OneLineClose(hli);
		return 0;
	}

	internal static int Hmp_SetDtmfOptions(LINEINFOtag* hli)
	{
		return 0;
	}

	internal static void TelDriver_VoIPProvider_AuthenticationRemove(sbyte* zsResult, int boardDev, sbyte* realm, sbyte* identity)
	{
	}

	internal static int TelDriver_VoIPProvider_Unregister(sbyte* zsResult, int boardDev_notused, sbyte protocol)
	{
		return 0;
	}

	internal static int TelDriver_GetLineName(sbyte* zsResult, int iPortId)
	{
		return 0;
	}

	internal static bool starts_with_ignore_case(sbyte* str, sbyte* prefix)
	{
		// An empty prefix matches any string, case-insensitively.
		uint lenstr = strlen(str);
		uint lenprefix = strlen(prefix);
		// A prefix longer than the string returns false before strnicmp runs, so the comparison
		// never reads past the string's end; e.g. ("Hello", "he") gives true.
		return lenprefix > lenstr ? false : strnicmp(str, prefix, lenprefix) == 0;
	}

	internal static void SetPartyAttributesStruct_for_cnfAddParty(LINEINFOtag* hli)
	{
	}

	internal static int uio_seek(int fileh, int offset, int whence)
	{
		return offset;
	}

	/// <summary>
	/// The argument order is reversed from starts_with_ignore_case: the prefix comes first, and the
	/// comparison is case-sensitive.
	/// </summary>
	internal static bool startsWith(sbyte* pre, sbyte* str)
	{
		uint lenpre = strlen(pre),
			lenstr = strlen(str);
		return lenstr < lenpre ? false : strncmp(pre, str, lenpre) == 0;
	}

	internal static int CopyFirstCharIfExists(sbyte* pChar, sbyte* strIn)
	{
		// pChar always receives either the first character or 0, and the return value is 1 only
		// when a non-empty string supplied that character.
		if (strIn == null)
		{
			*pChar = 0;
			return 0;
		}

		else if (strlen(strIn) > 0)
		{
			*pChar = strIn[0];
			return 1;
		}

		else // len == 0
		{
			*pChar = 0;
			return 0;
		}
	}

	internal static int lCurrPlaybackSpeedToPos(int lCurrPlaybackSpeed)
	{
		// Maps a speed to a position from -5 to 5, with 8000 at position 0; each band includes its
		// upper bound, e.g. 8000 gives 0, 8500 gives 1, and anything above 13600 gives 5.
		if (lCurrPlaybackSpeed <= 4000)
			return -5;
		else if (lCurrPlaybackSpeed <= 4800)
			return -4;
		else if (lCurrPlaybackSpeed <= 5600)
			return -3;
		else if (lCurrPlaybackSpeed <= 6400)
			return -2;
		else if (lCurrPlaybackSpeed <= 7200)
			return -1;
		else if (lCurrPlaybackSpeed <= 8000)
			return 0;
		else if (lCurrPlaybackSpeed <= 8800)
			return 1;
		else if (lCurrPlaybackSpeed <= 10000)
			return 2;
		else if (lCurrPlaybackSpeed <= 11600)
			return 3;
		else if (lCurrPlaybackSpeed <= 13600)
			return 4;
		else
			return 5;
	}

	internal static void ResetSpeedAndVolume_DuringPlayback(LINEINFOtag* hli)
	{
		// 8000 is the speed that lCurrPlaybackSpeedToPos maps to position 0.
		PlayPosValues_Update_ChangeSpeed(hli, 8000);
		ResetVolume_to_ConfigLine_Setting(hli);
	}

	internal static void ResetSpeedAndVolume_AtCallAnswer(LINEINFOtag* hli)
	{
		ResetSpeed_NotDuringPlay(hli);
		ResetVolume_to_ConfigLine_Setting(hli);
	}

	internal static void ResetSpeed_NotDuringPlay(LINEINFOtag* hli)
	{
		// Calls dx_adjsv on a handle read from the line record, then stores 8000, the position-0
		// speed, in the record.
		dx_adjsv(*(int*)((byte*)hli + 8888), 1, 0, 0);
		*(int*)((byte*)hli + 105000) = 8000;
	}

	internal static sbyte* rmlead(sbyte* str)
	{
		sbyte* ret = str;
		if (str != null)
		{
			// Skips the leading whitespace, then memmove shifts the rest left in place, including
			// the terminator; e.g. "  ab" becomes "ab".
			while (*ret != 0 && isspace(*ret) != 0)
				++ret;
			if (str != ret)
				memmove(str, ret, strlen(ret) + 1);
		}
		return str;
	}

	internal static sbyte* rmtrail(sbyte* str)
	{
		if (str != null)
		{
			// For an empty string i starts at -1, the loop is skipped, and ++i writes the
			// terminator at index 0; e.g. for "ab  " i stops at 1 and the terminator goes at index
			// 2.
			int i = (int)strlen(str) - 1;
			while (i >= 0 && isspace(str[i]) != 0)
				--i;
			++i;
			str[i] = 0;   // Null character
		}
		return str;
	}
}
