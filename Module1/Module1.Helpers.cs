/*
 * Static helpers for the rest of Module1 that read and write native structs as raw memory at fixed
 * byte offsets. They cover allocation and string plumbing shaped like a C++ standard library,
 * including Allocate's 32-byte aligned path and AdjustManuallyVectorAligned, which undoes it. They
 * also set up pooled APR strings and media and MRCP descriptors, provide C string search, trim and
 * split routines, clear telephony line and queue records, and forward native callbacks to a speech
 * wrapper. Events reach managed code through a GCHandle kept in a gcroot slot: AllocClientHandle
 * creates it, SetClient fills it, GetClient reads it and FreeClientHandle releases it. Pointers
 * are stored as int, so every layout here assumes 4-byte pointers.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.Security;
// Requires project setting: allow unsafe code.

internal partial class Module1
{
    internal static unsafe sbyte* strrchr(sbyte* _String, int _Ch)
    {
        return rhp(_String, _Ch);
    }

    /// <summary>
    /// Placement form: the size is ignored and the caller's storage comes back unchanged, so
    /// AllocatorConstructElement writes straight into the slot it passes.
    /// </summary>
    internal static unsafe void* @new(uint _Size, void* _Where)
    {
        return _Where;
    }

    internal static int IntMax()
    {
        return int.MaxValue;
    }

    /// <summary>
    /// Returns the destination, because memcpy returns its first argument; the two ranges must not
    /// overlap.
    /// </summary>
    internal static unsafe sbyte* CharTraitsCopy(sbyte* _First1, sbyte* _First2, uint _Count)
    {
        return (sbyte*)memcpy(_First1, _First2, _Count);
    }

    internal static unsafe void CharTraitsAssign(sbyte* _Left, sbyte* _Right)
    {
        *_Left = *_Right;
    }

    internal static unsafe void ContainerOrphanAll(std._Container_base0* param0)
    {
    }

    /// <summary>
    /// Copies the parent container's first word, read as a proxy pointer, into the iterator's first
    /// word. A null parent leaves the iterator untouched rather than clearing it.
    /// </summary>
    internal static unsafe void IteratorAdopt(std._Iterator_base12* result, std._Container_base12* _Parent)
    {
        if (_Parent == null)
        {
            return;
        }

        std._Container_proxy* addr = (std._Container_proxy*)*(int*)_Parent;
        *(int*)result = (int)addr;
    }

    /// <summary>
    /// The element size is one byte here, so the byte count equals the element count and nothing is
    /// multiplied.
    /// </summary>
    internal static uint SizeOfN(uint _Count)
    {
        return _Count;
    }

    internal static unsafe void* OperatorNew(uint _Bytes)
    {
        return @new(_Bytes);
    }

    /// <summary>
    /// Undoes AllocateManuallyVectorAligned, which stores the raw block address in the word just
    /// below the aligned pointer. It first grows *_Bytes by 35 so the size matches the enlarged
    /// block. It then checks that the gap between the aligned and raw addresses is 4 to 35, the
    /// only gaps that allocator produces, and replaces *_Ptr with the raw address. Any other gap
    /// reaches _invalid_parameter_noinfo_noreturn.
    /// </summary>
    internal static unsafe void AdjustManuallyVectorAligned(void** _Ptr, uint* _Bytes)
    {
        *(int*)_Bytes = (int)(*(uint*)_Bytes + 35u);
        uint num2 = (uint)(*(int*)(*(uint*)_Ptr - 4u));
        // Example: aligned address 0x1020 holding raw 0x101C at 0x101C gives a gap of 4, which is
        // accepted.
        uint num3 = (uint)(*(uint*)_Ptr - num2);
        if (num3 >= 4u && num3 <= 35u)
        {
        }
        else
        {
            _invalid_parameter_noinfo_noreturn();
        }

        *(void**)_Ptr = (void*)num2;
    }

    internal static unsafe void RuntimeErrorDestroy(std.runtime_error* param0)
    {
        ExceptionDestroy((std.exception*)param0);
    }

    internal static unsafe void SystemErrorBaseDestroy(std._System_error* param0)
    {
        RuntimeErrorDestroy((std.runtime_error*)param0);
    }

    internal static unsafe void SystemErrorDestroy(std.system_error* param0)
    {
        // Runs SystemErrorBaseDestroy, then RuntimeErrorDestroy, then ExceptionDestroy on the same
        // pointer; the casts rely on each base starting at offset 0 of the derived type.
        SystemErrorBaseDestroy((std._System_error*)param0);
    }

    /// <summary>
    /// Both XmlHandler pairs ignore default-handler text and processing instructions; none of them
    /// touches its arguments.
    /// </summary>
    internal static unsafe void XmlHandler_ConfigLine_DefaultHandler(void* userData, sbyte* s, int len)
    {
    }

    internal static unsafe void XmlHandler_ConfigLine_ProcessingInstruction(void* data, sbyte* target, sbyte* pidata)
    {
    }

    internal static unsafe void XmlHandler_ConfigMain_DefaultHandler(void* userData, sbyte* s, int len)
    {
    }

    internal static unsafe void XmlHandler_ConfigMain_ProcessingInstruction(void* data, sbyte* target, sbyte* pidata)
    {
    }

    /// <summary>
    /// Passes 0 as the extra fourth argument of the five-argument overload; the other arguments go
    /// through unchanged.
    /// </summary>
    internal static unsafe int extract_between_xmltag(sbyte* str, sbyte* sXmlTag, sbyte* returnedDataValue, int iMaxReturnedLength)
    {
        return extract_between_xmltag(str, sXmlTag, returnedDataValue, 0, iMaxReturnedLength);
    }

    /// <summary>
    /// Walks basic_string, _Compressed_pair, _String_val and _Bxty on one pointer. BxtyDestroy is
    /// empty, so no character storage is released anywhere along this chain.
    /// </summary>
    internal static unsafe void StringDestroy(std.basic_string* param0)
    {
        CompressedPairDestroy((std._Compressed_pair*)param0);
    }

    internal static unsafe void CompressedPairDestroy(std._Compressed_pair* param0)
    {
        StringValDestroy((std._String_val*)param0);
    }

    internal static unsafe void StringValDestroy(std._String_val* param0)
    {
        BxtyDestroy((std._String_val._Bxty*)param0);
    }

    /// <summary>
    /// Returns a pointer, not a value, and returns _Left on a tie. Example: 5 and 5 gives _Left; 3
    /// and 7 gives _Right.
    /// </summary>
    internal static unsafe uint* MaxOf(uint* _Left, uint* _Right)
    {
        return (!(*_Left < *_Right)) ? _Left : _Right;
    }

    internal static unsafe void BxtyDestroy(std._String_val._Bxty* param0)
    {
    }

    /// <summary>
    /// Compares the word at offset 20 with 16. A value of 16 or more means the first word points to
    /// separate storage; otherwise the characters sit inline from offset 0, which StringValPtr
    /// relies on.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool StringValLarge(std._String_val* param0)
    {
        return 16u <= (uint)(*(int*)((int)param0 + 20));
    }

    /// <summary>
    /// Starts from the inline address and swaps in the stored pointer only in the large case, so
    /// callers get the characters' address either way.
    /// </summary>
    internal static unsafe sbyte* StringValPtr(std._String_val* param0)
    {
        sbyte* result = (sbyte*)param0;
        if (StringValLarge(param0))
        {
            result = UnfancyPtr((sbyte*)*(int*)param0);
        }

        return result;
    }

    /// <summary>
    /// Returns the destination unchanged; _Al is ignored.
    /// </summary>
    internal static unsafe std.allocator* AllocatorCopy(std.allocator* param0, std.allocator* _Al)
    {
        return param0;
    }

    /// <summary>
    /// The pair accessors are plain casts, so first and second both resolve to the string's own
    /// address and the _String_val data starts at offset 0.
    /// </summary>
    internal static unsafe std._String_val* StringGetData(std.basic_string* param0)
    {
        return PairGetSecond((std._Compressed_pair*)param0);
    }

    internal static unsafe std._String_val* StringGetDataConst(std.basic_string* param0)
    {
        return PairGetSecondConst((std._Compressed_pair*)param0);
    }

    internal static unsafe std.allocator* StringGetAllocator(std.basic_string* param0)
    {
        return PairGetFirst((std._Compressed_pair*)param0);
    }

    internal static unsafe std.allocator* StringGetAllocatorConst(std.basic_string* param0)
    {
        return PairGetFirstConst((std._Compressed_pair*)param0);
    }

    internal static unsafe void StringOrphanAll(std.basic_string* param0)
    {
        // ContainerOrphanAll is empty, so this call has no effect.
        ContainerOrphanAll((std._Container_base0*)StringGetDataConst(param0));
    }

    internal static unsafe sbyte* AllocatorAllocate(std.allocator* param0, uint _Count)
    {
        // The allocator argument is ignored; Allocate chooses the allocation path from the byte
        // count.
        return (sbyte*)Allocate(SizeOfN(_Count));
    }

    internal static unsafe void AllocatorDeallocate(std.allocator* param0, sbyte* _Ptr, uint _Count)
    {
        Deallocate(_Ptr, _Count);
    }

    internal static unsafe std._String_val* PairGetSecond(std._Compressed_pair* param0)
    {
        return (std._String_val*)param0;
    }

    internal static unsafe std._String_val* PairGetSecondConst(std._Compressed_pair* param0)
    {
        return (std._String_val*)param0;
    }

    internal static unsafe std.allocator* PairGetFirst(std._Compressed_pair* param0)
    {
        return (std.allocator*)param0;
    }

    internal static unsafe std.allocator* PairGetFirstConst(std._Compressed_pair* param0)
    {
        return (std.allocator*)param0;
    }

    internal static unsafe uint AllocatorMaxSize(std.allocator* _param0)
    {
        return uint.MaxValue;
    }

    internal static unsafe uint* MinOf(uint* _Left, uint* _Right)
    {
        // Mirror of MaxOf and also returns _Left on a tie: 3 and 7 gives _Left, while 7 and 3
        // gives _Right.
        return (!(*_Right < *_Left)) ? _Left : _Right;
    }

    internal static unsafe sbyte* UnfancyPtr(sbyte* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// A default tag value selects the CompressedPairConstruct overload. _Al is forwarded, but
    /// CompressedPairConstruct discards it, so only StringValConstruct changes the string.
    /// </summary>
    internal static unsafe std.basic_string* StringConstruct(std.basic_string* param0, std.allocator* _Al)
    {
        std._One_then_variadic_args_t param1 = default(std._One_then_variadic_args_t);
        CompressedPairConstruct((std._Compressed_pair*)param0, param1, ForwardAllocator(_Al));
        return param0;
    }

    /// <summary>
    /// 4096 bytes and up go through AllocateManuallyVectorAligned, 1 to 4095 through OperatorNew,
    /// and 0 yields null without allocating. Example: 5000 bytes comes back 32-byte aligned from a
    /// 5035-byte raw block.
    /// </summary>
    internal static unsafe void* Allocate(uint _Bytes)
    {
        void* result;
        if (_Bytes >= 4096u)
        {
            result = AllocateManuallyVectorAligned(_Bytes);
        }
        else if (_Bytes != 0)
        {
            result = OperatorNew(_Bytes);
        }
        else
        {
            result = null;
        }

        return result;
    }

    internal static unsafe sbyte** AddressOf(sbyte** _Val)
    {
        return _Val;
    }

    internal static unsafe void AllocatorDestroy(std.allocator* param0, sbyte** _Ptr)
    {
    }

    internal static unsafe void AllocatorConstructElement(std.allocator* param0, sbyte** _Ptr, sbyte** _Arg)
    {
        *(int*)@new(4u, _Ptr) = *(int*)ForwardPtr(_Arg);
    }

    internal static unsafe std._String_val._Bxty* BxtyConstruct(std._String_val._Bxty* result)
    {
        return result;
    }

    internal static unsafe std.allocator* ForwardAllocator(std.allocator* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std._Compressed_pair* CompressedPairConstruct(std._Compressed_pair* param0, std._One_then_variadic_args_t param1, std.allocator* _Val1)
    {
        ForwardAllocator(_Val1);
        StringValConstruct((std._String_val*)param0);
        return param0;
    }

    /// <summary>
    /// Over-allocates by 35 bytes so the result can be rounded up to a 32-byte boundary while
    /// leaving room for a 4-byte back pointer just below it, which AdjustManuallyVectorAligned
    /// reads.
    /// </summary>
    internal static unsafe void* AllocateManuallyVectorAligned(uint _Bytes)
    {
        uint num = _Bytes + 35u;
        // Wrap-around check: if adding 35 overflows, the request saturates to uint.MaxValue
        // instead of asking for a tiny block.
        if (num <= _Bytes)
        {
            num = uint.MaxValue;
        }

        uint num2 = (uint)OperatorNew(num);
        // A null raw block ends in _invalid_parameter_noinfo_noreturn instead of returning.
        if (num2 == 0)
        {
            _invalid_parameter_noinfo_noreturn();
        }

        // Because of the +35, the result is always between 4 and 35 bytes past the raw pointer, so
        // the slot at num3 - 4 lies inside the block.
        uint num3 = (num2 + 35u) & ~31u;
        *(uint*)(num3 - 4u) = num2;
        // Example: raw 0x1000 returns 0x1020 with 0x1000 stored at 0x101C; raw 0x101D returns
        // 0x1040, the largest gap of 35.
        return (void*)num3;
    }

    internal static unsafe sbyte** ForwardPtr(sbyte** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// apt_str_t keeps a buffer pointer at offset 0 and a length at offset 4. The buffer is cleared
    /// first and the length taken from strlen; only a nonzero length copies src into the pool with
    /// apr_pstrmemdup. A null or empty src therefore leaves a null buffer and length 0, and the
    /// pool owns any copy.
    /// </summary>
    internal static unsafe void AptStringAssign1(apt_str_t* str, sbyte* src, apr_pool_t* pool)
    {
        *(int*)str = 0;
        uint num;
        if (src != null)
        {
            num = strlen(src);
        }
        else
        {
            num = 0u;
        }

        *(int*)((int)str + 4) = (int)num;
        if (*(int*)((int)str + 4) != 0)
        {
            *(int*)str = (int)apr_pstrmemdup(pool, src, (uint)*(int*)((int)str + 4));
        }
    }

    /// <summary>
    /// Source streams are created with RECEIVE capability; SinkStreamCapabilitiesCreate uses SEND.
    /// </summary>
    internal static unsafe mpf_stream_capabilities_t* SourceStreamCapabilitiesCreate(apr_pool_t* pool)
    {
        return mpf_stream_capabilities_create(mpf_stream_direction_e.STREAM_DIRECTION_RECEIVE, pool);
    }

    /// <summary>
    /// The stream callbacks do nothing with their arguments and return 1 on every call.
    /// </summary>
    internal static unsafe int StreamDestroy(mpf_audio_stream_t* stream)
    {
        return 1;
    }

    internal static unsafe int StreamOpen(mpf_audio_stream_t* stream, mpf_codec_t* codec)
    {
        return 1;
    }

    internal static unsafe int StreamClose(mpf_audio_stream_t* stream)
    {
        return 1;
    }

    /// <summary>
    /// Same steps as AptStringAssign1: the pool copy is made only when src is non-empty.
    /// </summary>
    internal static unsafe void AptStringAssign2(apt_str_t* str, sbyte* src, apr_pool_t* pool)
    {
        *(int*)str = 0;
        uint num;
        if (src != null)
        {
            num = strlen(src);
        }
        else
        {
            num = 0u;
        }

        *(int*)((int)str + 4) = (int)num;
        if (*(int*)((int)str + 4) != 0)
        {
            *(int*)str = (int)apr_pstrmemdup(pool, src, (uint)*(int*)((int)str + 4));
        }
    }

    internal static unsafe mpf_stream_capabilities_t* SinkStreamCapabilitiesCreate(apr_pool_t* pool)
    {
        return mpf_stream_capabilities_create(mpf_stream_direction_e.STREAM_DIRECTION_SEND, pool);
    }

    internal static unsafe int OnApplicationSessionResponse(mrcp_application_t* application, mrcp_session_t* session, mrcp_sig_status_code_e status, void* puser_hli)
    {
        return 1;
    }

    internal static unsafe sbyte* strchr(sbyte* _String, int _Ch)
    {
        return rhv(_String, _Ch);
    }

    internal static unsafe sbyte* strstr(sbyte* _String, sbyte* _SubString)
    {
        return rhw(_String, _SubString);
    }

    /// <summary>
    /// Clears the pointer and the length; nothing is freed.
    /// </summary>
    internal static unsafe void AptStringReset(apt_str_t* str)
    {
        *(int*)str = 0;
        *(int*)((int)str + 4) = 0;
    }

    /// <summary>
    /// Unlike the Assign helpers, this stores src itself without copying, so src must outlive the
    /// string; a null src gives length 0.
    /// </summary>
    internal static unsafe void AptStringSet(apt_str_t* str, sbyte* src)
    {
        *(int*)str = (int)src;
        uint num;
        if (src != null)
        {
            num = strlen(src);
        }
        else
        {
            num = 0u;
        }

        *(int*)((int)str + 4) = (int)num;
    }

    /// <summary>
    /// Same steps as AptStringAssign1.
    /// </summary>
    internal static unsafe void AptStringAssign3(apt_str_t* str, sbyte* src, apr_pool_t* pool)
    {
        *(int*)str = 0;
        uint num;
        if (src != null)
        {
            num = strlen(src);
        }
        else
        {
            num = 0u;
        }

        *(int*)((int)str + 4) = (int)num;
        if (*(int*)((int)str + 4) != 0)
        {
            *(int*)str = (int)apr_pstrmemdup(pool, src, (uint)*(int*)((int)str + 4));
        }
    }

    /// <summary>
    /// Takes the length as given instead of calling strlen, so src may contain zero bytes or lack a
    /// terminator; a length of 0 leaves the buffer null.
    /// </summary>
    internal static unsafe void AptStringAssignN(apt_str_t* str, sbyte* src, uint length, apr_pool_t* pool)
    {
        *(int*)str = 0;
        *(int*)((int)str + 4) = (int)length;
        if (*(int*)((int)str + 4) != 0)
        {
            *(int*)str = (int)apr_pstrmemdup(pool, src, (uint)*(int*)((int)str + 4));
        }
    }

    /// <summary>
    /// Zeroes the plain fields, resets the apt_str_t members at offsets 4 and 16, and sets the int
    /// at offset 24 to 1, its only nonzero default.
    /// </summary>
    internal static unsafe void CodecDescriptorInit(mpf_codec_descriptor_t* descriptor)
    {
        *(sbyte*)descriptor = 0;
        AptStringReset((apt_str_t*)((int)descriptor + 4));
        *(short*)((int)descriptor + 12) = 0;
        *(sbyte*)((int)descriptor + 14) = 0;
        AptStringReset((apt_str_t*)((int)descriptor + 16));
        *(int*)((int)descriptor + 24) = 1;
    }

    /// <summary>
    /// Zeroes the three words without releasing anything, leaving the array slot at offset 0 null;
    /// CodecListInit must run before CodecListAddDescriptor.
    /// </summary>
    internal static unsafe void CodecListReset(mpf_codec_list_t* codec_list)
    {
        *(int*)codec_list = 0;
        *(int*)((int)codec_list + 4) = 0;
        *(int*)((int)codec_list + 8) = 0;
    }

    /// <summary>
    /// Creates the APR array with 28-byte elements, which covers every offset CodecDescriptorInit
    /// writes (the last is the int at 24). The two words at offsets 4 and 8 are zeroed.
    /// </summary>
    internal static unsafe void CodecListInit(mpf_codec_list_t* codec_list, uint initial_count, apr_pool_t* pool)
    {
        *(int*)codec_list = (int)apr_array_make(pool, (int)initial_count, 28);
        *(int*)((int)codec_list + 4) = 0;
        *(int*)((int)codec_list + 8) = 0;
    }

    internal static unsafe mpf_codec_descriptor_t* CodecListAddDescriptor(mpf_codec_list_t* codec_list)
    {
        // apr_array_push grows the array and returns the new slot, which is then initialized in
        // place before being handed back.
        mpf_codec_descriptor_t* ptr = (mpf_codec_descriptor_t*)apr_array_push(*(int*)codec_list);
        CodecDescriptorInit(ptr);
        return ptr;
    }

    /// <summary>
    /// Resets every field: the strings at offsets 4 and 12, the codec list at 32 through
    /// CodecListReset, and plain zeros elsewhere.
    /// </summary>
    internal static unsafe void RtpMediaDescriptorInit(mpf_rtp_media_descriptor_t* media)
    {
        *(int*)media = 0;
        AptStringReset((apt_str_t*)((int)media + 4));
        AptStringReset((apt_str_t*)((int)media + 12));
        *(short*)((int)media + 20) = 0;
        *(int*)((int)media + 24) = 0;
        *(short*)((int)media + 28) = 0;
        CodecListReset((mpf_codec_list_t*)((int)media + 32));
        *(int*)((int)media + 44) = 0;
        *(int*)((int)media + 48) = 0;
    }

    internal static unsafe void RtpStreamDescriptorInit(mpf_rtp_stream_descriptor_t* descriptor)
    {
        *(int*)descriptor = 0;
        *(int*)((int)descriptor + 4) = 0;
        *(int*)((int)descriptor + 8) = 0;
        *(int*)((int)descriptor + 12) = 0;
    }

    /// <summary>
    /// The termination descriptor is two 16-byte stream descriptors back to back, at offsets 0 and
    /// 16.
    /// </summary>
    internal static unsafe void RtpTerminationDescriptorInit(mpf_rtp_termination_descriptor_t* rtp_descriptor)
    {
        RtpStreamDescriptorInit((mpf_rtp_stream_descriptor_t*)rtp_descriptor);
        RtpStreamDescriptorInit((mpf_rtp_stream_descriptor_t*)((int)rtp_descriptor + 16));
    }

    /// <summary>
    /// Both header getters pass an accessor embedded in the message, at offset 52 for the generic
    /// header and 60 for the resource header, together with the same int read from offset 1100.
    /// </summary>
    internal static unsafe mrcp_generic_header_t* MrcpGenericHeaderGet(mrcp_message_t* message)
    {
        return (mrcp_generic_header_t*)MrcpHeaderAccessorDataGet((mrcp_header_accessor_t*)((int)message + 52), *(int*)((int)message + 1100));
    }

    internal static unsafe void* MrcpResourceHeaderGet(mrcp_message_t* mrcp_message)
    {
        return MrcpHeaderAccessorDataGet((mrcp_header_accessor_t*)((int)mrcp_message + 60), *(int*)((int)mrcp_message + 1100));
    }

    /// <summary>
    /// Trims in place and returns a pointer into str. Leading whitespace is skipped by moving the
    /// pointer; trailing whitespace is cut by writing a terminator after the last non-space
    /// character. Example: "  ab  " returns str+2 and writes 0 at index 4. An all-space string
    /// returns a pointer to its terminator.
    /// </summary>
    internal static unsafe sbyte* trimwhitespace(sbyte* str)
    {
        while (isspace(*str) != 0)
        {
            str++;
        }

        if (*str != 0)
        {
            sbyte* ptr = str + strlen(str) - 1;
            // ptr > str stops the backward scan at the first character, which the leading skip has
            // already shown is not whitespace.
            while (ptr > str && isspace(*ptr) != 0)
            {
                ptr--;
            }

            ptr[1] = 0;
        }

        return str;
    }

    internal static void zEventNameDesc_Init()
    {
    }

    internal static unsafe uint FormatMessage(uint dwFlags, void* lpSource, uint dwMessageId, uint dwLanguageId, char* lpBuffer, uint nSize, sbyte** Arguments)
    {
        return FormatMessageW(dwFlags, lpSource, dwMessageId, dwLanguageId, lpBuffer, nSize, Arguments);
    }

    internal static double DiffTime64(long _Time1, long _Time2)
    {
        return _difftime64(_Time1, _Time2);
    }

    internal static unsafe long GetTime64(long* _Time)
    {
        return _time64(_Time);
    }

    internal static void arr_devices_for_srwaitevtex_addhandle(int lHandleToAdd)
    {
    }

    /// <summary>
    /// The byte at offset 4 is the value length and the data starts at offset 5, so dest needs
    /// length+1 bytes. The terminator is written explicitly because strncpy adds none when it
    /// copies the full length.
    /// </summary>
    internal static unsafe void read_from_paramp_valuebuf(GC_PARM_DATA* parmp_in, sbyte* dest)
    {
        strncpy(dest, (sbyte*)((int)parmp_in + 5), *(byte*)((int)parmp_in + 4));
        *(sbyte*)((int)dest + *(byte*)((int)parmp_in + 4)) = 0;
    }

    /// <summary>
    /// Calls TryEnterCriticalSection up to SpinCount times with no wait between tries. It returns 1
    /// on the first success and 0 once all tries fail. Because the test follows the increment,
    /// SpinCount 0 and 1 both give exactly one attempt, and 3 gives three.
    /// </summary>
    internal static unsafe int TryEnterCriticalSectionWithSpinCount(_RTL_CRITICAL_SECTION* CriticalSection, uint SpinCount)
    {
        uint num = 0u;
        while (true)
        {
            if (TryEnterCriticalSection(CriticalSection) != 0)
            {
                return 1;
            }

            num++;
            if (num >= SpinCount)
            {
                break;
            }
        }

        return 0;
    }

    /// <summary>
    /// Zeroes eight int fields of the line record at fixed offsets; nothing is freed.
    /// </summary>
    internal static unsafe void ClearSettings_OnInboundCallAnswered(LINEINFOtag* hli)
    {
        *(int*)((int)hli + 544) = 0;
        *(int*)((int)hli + 540) = 0;
        *(int*)((int)hli + 16512) = 0;
        *(int*)((int)hli + 24544) = 0;
        *(int*)((int)hli + 16520) = 0;
        *(int*)((int)hli + 16524) = 0;
        *(int*)((int)hli + 24576) = 0;
        *(int*)((int)hli + 104828) = 0;
    }

    /// <summary>
    /// Case-insensitive substring search that runs _strnicmp over strlen(needle) characters at each
    /// position. An empty hay returns null even for an empty needle, while a non-empty hay with an
    /// empty needle matches at hay. Example: "abCDe" with "cd" returns hay+2.
    /// </summary>
    internal static unsafe sbyte* find_ci(sbyte* hay, sbyte* needle)
    {
        sbyte* ptr = hay;
        while (true)
        {
            if (*ptr != 0)
            {
                if (_strnicmp(ptr, needle, strlen(needle)) == 0)
                {
                    return ptr;
                }

                ptr++;
                continue;
            }

            return null;
        }
    }

    /// <summary>
    /// Frees the pointers at offsets 0, 76, 20, 24, 28 and 32 and nulls each one, so a second call
    /// frees nothing because free(NULL) does nothing. The fields at 36, 40, 44 and 48 are only
    /// zeroed.
    /// </summary>
    internal static unsafe void zPlayStartQue_Clean(structPlayStartParams_tag* q)
    {
        free((void*)*(int*)q);
        *(int*)q = 0;
        free((void*)*(int*)((int)q + 76));
        *(int*)((int)q + 76) = 0;
        free((void*)*(int*)((int)q + 20));
        free((void*)*(int*)((int)q + 24));
        free((void*)*(int*)((int)q + 28));
        free((void*)*(int*)((int)q + 32));
        *(int*)((int)q + 20) = 0;
        *(int*)((int)q + 24) = 0;
        *(int*)((int)q + 28) = 0;
        *(int*)((int)q + 32) = 0;
        *(int*)((int)q + 40) = 0;
        *(sbyte*)((int)q + 44) = 0;
        *(sbyte*)((int)q + 36) = 0;
        *(int*)((int)q + 48) = 0;
    }

    /// <summary>
    /// Same pattern for record parameters: frees and nulls the pointers at offsets 0 and 24, then
    /// zeroes the byte at 16 and the int at 28.
    /// </summary>
    internal static unsafe void zRecStartQue_Clean(structRecStartParams_tag* q)
    {
        free((void*)*(int*)q);
        *(int*)q = 0;
        free((void*)*(int*)((int)q + 24));
        *(int*)((int)q + 24) = 0;
        *(sbyte*)((int)q + 16) = 0;
        *(int*)((int)q + 28) = 0;
    }

    internal static unsafe void handler_GCEV_TELEPHONY_EVENT(LINEINFOtag* hli, METAEVENT* ptr_metaevent, GC_INFO t_info, CTelProxy* local_pTelProxy)
    {
    }

    internal static int acceptCodecSwitchRequest(int crn)
    {
        return 0;
    }

    /// <summary>
    /// Returns a pointer advanced past leading whitespace without modifying the string; null comes
    /// back as null.
    /// </summary>
    internal static unsafe sbyte* trimLeft(sbyte* s)
    {
        if (s == null)
        {
            return s;
        }

        while (isspace(*s) != 0)
        {
            s++;
        }

        return s;
    }

    /// <summary>
    /// Overwrites trailing whitespace with zeros in place and returns s itself; null and empty
    /// strings come back untouched. Example: "ab  " becomes "ab", with zeros at indexes 2 and 3.
    /// </summary>
    internal static unsafe sbyte* trimRight(sbyte* s)
    {
        if (s == null)
        {
            return s;
        }

        int num = (int)strlen(s);
        if (num == 0)
        {
            return s;
        }

        for (sbyte* ptr = s + num - 1; ptr >= s && isspace(*ptr) != 0; ptr--)
        {
            *ptr = 0;
        }

        return s;
    }

    /// <summary>
    /// Trailing zeros are written through the advanced pointer, and the result may start after s.
    /// An all-space input trims to an empty string.
    /// </summary>
    internal static unsafe sbyte* trim(sbyte* s)
    {
        return trimRight(trimLeft(s));
    }

    /// <summary>
    /// Splits a copy of str with strtok, so the caller's string is untouched and runs of delimiters
    /// yield no empty tokens. The array starts with one slot, doubles when full, and shrinks to the
    /// exact count at the end. The caller owns the array and each strdup'd token. Example: "a,b,,c"
    /// on "," gives 3 tokens, with capacity going 1, 2, 4 and then shrinking to 3.
    /// </summary>
    internal static unsafe sbyte** strsplit(sbyte* str, sbyte* delim, uint* numtokens)
    {
        sbyte* ptr2 = strdup(str);
        uint num = 1u;
        uint num2 = 0u;
        sbyte** ptr = (sbyte**)calloc(num, 4u);
        if (ptr == null)
        {
            return null;
        }

        for (sbyte* ptr3 = strtok(ptr2, delim); ptr3 != null; ptr3 = strtok(null, delim))
        {
            if (num2 == num)
            {
                num *= 2u;
                ptr = (sbyte**)realloc(ptr, num * 4u);
                // If calloc or realloc fails, null is returned before *numtokens is written, so
                // the count is unset on that path.
                if (ptr == null)
                {
                    return null;
                }
            }

            *(sbyte**)((int)ptr + (int)num2 * 4) = strdup(ptr3);
            num2++;
        }

        // With no tokens, the array is freed and null is returned, with *numtokens set to 0.
        if (num2 == 0)
        {
            free(ptr);
            ptr = null;
        }
        else
        {
            ptr = (sbyte**)realloc(ptr, num2 * 4u);
            if (ptr == null)
            {
                return null;
            }
        }

        *(int*)numtokens = (int)num2;
        if (ptr2 != null)
        {
            free(ptr2);
        }

        return ptr;
    }

    internal static unsafe int CIPStateMachine_NullGcevOffered(LINEINFOtag* hli, METAEVENT* pmetaevent)
    {
        return -10;
    }

    /// <summary>
    /// Case-insensitive search through toupper. It jumps to the next character matching the
    /// pattern's first, compares forward, and after a partial match restarts one past that start.
    /// Null arguments, an empty String and an empty Pattern all return null. Example: "Hello World"
    /// with "WOR" returns the address of "World".
    /// </summary>
    internal static unsafe sbyte* stristr(sbyte* String, sbyte* Pattern)
    {
        sbyte* ptr;
        sbyte* ptr2;
        if (String == null || Pattern == null)
        {
            ptr = null;
        }
        else
        {
            ptr = String;
            while (true)
            {
                if (*ptr != 0)
                {
                    while (*ptr != 0 && toupper(*ptr) != toupper(*Pattern))
                    {
                        ptr++;
                    }

                    if (*ptr != 0)
                    {
                        ptr2 = Pattern;
                        sbyte* intPtr = ptr;
                        while (true)
                        {
                            // At the end of String, 0 is compared with a nonzero pattern
                            // character, so the match fails there instead of reading further.
                            if (toupper(*intPtr) != toupper(*ptr2))
                            {
                                break;
                            }

                            intPtr++;
                            ptr2++;
                            if (*ptr2 != 0)
                            {
                                continue;
                            }

                            break;
                        }

                        // A nonzero *ptr2 means the pattern was not used up, so the search resumes
                        // one character later.
                        if (*ptr2 != 0)
                        {
                            ptr++;
                            continue;
                        }
                    }
                    else
                    {
                        ptr = null;
                    }
                }
                else
                {
                    ptr = null;
                }

                break;
            }
        }

        return ptr;
    }

    /// <summary>
    /// Each Native callback ignores lineid, returns quietly on a null context, and otherwise treats
    /// context as an AzureAI_wrapper pointer and forwards the remaining arguments.
    /// </summary>
    internal static unsafe void NativeOnStarted(void* context, int lineid)
    {
        if (context == null)
        {
            return;
        }

        AzureAIWrapperOnStarted((AzureAI_wrapper*)context);
    }

    internal static unsafe void NativeOnCompleted(void* context, int lineid, sbyte* text)
    {
        if (context == null)
        {
            return;
        }

        AzureAIWrapperOnCompleted((AzureAI_wrapper*)context, text);
    }

    /// <summary>
    /// length is narrowed from uint to int when it is forwarded.
    /// </summary>
    internal static unsafe void NativeOnSynthesizing(void* context, int lineid, byte* data, uint length)
    {
        if (context == null)
        {
            return;
        }

        AzureAIWrapperOnSynthesizing((AzureAI_wrapper*)context, data, (int)length);
    }

    internal static unsafe void NativeOnCanceled(void* context, int lineid, int errorCode, sbyte* details)
    {
        if (context == null)
        {
            return;
        }

        AzureAIWrapperOnCanceled((AzureAI_wrapper*)context, errorCode, details);
    }

    internal static unsafe void NativeOnWordBoundary(void* context, int lineid, ulong audioOffset, uint textOffset, uint wordLength)
    {
        if (context == null)
        {
            return;
        }

        AzureAIWrapperOnWordBoundary((AzureAI_wrapper*)context, audioOffset, textOffset, wordLength);
    }

    internal static unsafe void NativeRecogOnStarted(void* context, int lineid)
    {
        if (context == null)
        {
            return;
        }

        AzureAIWrapperOnRecogStarted((AzureAI_wrapper*)context);
    }

    internal static unsafe void NativeRecogOnRecognized(void* context, int lineid, sbyte* text)
    {
        if (context == null)
        {
            return;
        }

        AzureAIWrapperOnRecognized((AzureAI_wrapper*)context, text);
    }

    internal static unsafe void NativeRecogOnRecognizing(void* context, int lineid, sbyte* text)
    {
        if (context == null)
        {
            return;
        }

        AzureAIWrapperOnRecognizing((AzureAI_wrapper*)context, text);
    }

    /// <summary>
    /// The wrapper's first word is the synthesizer handle. A handle of 0 yields -1 without calling
    /// synthesizer_aa_read; otherwise that call's result is returned.
    /// </summary>
    internal static unsafe int SynthesizerRead(AzureAI_wrapper* c, sbyte* bufferPtr, uint count)
    {
        if (*(int*)c == 0)
        {
            return -1;
        }

        return synthesizer_aa_read(*(int*)c, bufferPtr, (int)count);
    }

    /// <summary>
    /// As in SynthesizerRead, a handle of 0 gives false without calling through.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ListVoices(AzureAI_wrapper* c, sbyte* locale)
    {
        return *(int*)c == 0 ? false : ListVoicesForLocale(*(int*)c, locale);
    }

    /// <summary>
    /// A null filename also gives false, and it is checked before the handle.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SaveSynthesisToWav(AzureAI_wrapper* c, sbyte* filename)
    {
        return (filename == null || *(int*)c == 0) ? false : SaveToWavFile(*(int*)c, filename);
    }

    /// <summary>
    /// Runs TelProxyDestroy, then frees the 16-byte object only when bit 0 of flags is set. c is
    /// returned either way, so after a freeing call the result must not be used.
    /// </summary>
    internal static unsafe void* TelProxyScalarDeletingDestructor(CTelProxy* c, uint flags)
    {
        TelProxyDestroy(c);
        if ((flags & 1u) != 0u)
        {
            delete(c, 16u);
        }

        return c;
    }

    /// <summary>
    /// Values that are 0 or negative as int pass through unchanged, so 0 stays 0 and codes with the
    /// top bit already set are kept. Any other value keeps its low 16 bits under facility 7 with
    /// the severity bit set. Example: 5 becomes 0x80070005.
    /// </summary>
    internal static int HRESULT_FROM_WIN32(uint x)
    {
        uint num;
        if ((int)x <= 0)
        {
            num = x;
        }
        else
        {
            num = ((x & ushort.MaxValue) | (7 << 16) | 2147483648u);
        }

        return (int)num;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool DoesFileExist(sbyte* FileName)
    {
        return PathFileExistsA(FileName) != 0;
    }

    /// <summary>
    /// Reports existence in the return value and reachability in CanAccess. A found file gives true
    /// and true. Win32 error 2 or 3 (file or path not found) gives false with CanAccess true, and
    /// any other error gives false and false. GetLastError is read right after PathFileExistsA,
    /// before another call can change it.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool DoesFileExist(sbyte* FileName, bool* CanAccess)
    {
        bool result;
        if (PathFileExistsA(FileName) != 0)
        {
            *CanAccess = true;
            result = true;
        }
        else
        {
            uint lastError = GetLastError();
            if (lastError == 2 || lastError == 3)
            {
                *CanAccess = true;
                result = false;
            }
            else
            {
                *CanAccess = false;
                result = false;
            }
        }

        return result;
    }

    /// <summary>
    /// Skips null and -1 (INVALID_HANDLE_VALUE) handles, and nulls the field after closing so a
    /// second call does nothing.
    /// </summary>
    internal static unsafe void LogFile_Close()
    {
        if (hFile_oblaDexLog == null || (int)hFile_oblaDexLog == -1)
            return;
        CloseHandle(hFile_oblaDexLog);
        hFile_oblaDexLog = null;
    }

    /// <summary>
    /// When the flag equals 9, each entry is written straight to the file; any other value routes
    /// it through the log buffer.
    /// </summary>
    internal static unsafe void LogTraceAlways_BuffOrFile_Switch(int id, sbyte* strIn)
    {
        if ((int)lStopThreadFlag_SaveLogEntriesToDisk == 9)
            LogTraceAlways_StraightToFile(id, strIn);
        else
            LogTraceAlways_UseLogBuffer(id, strIn);
    }

    internal static unsafe int TelProxyOnTaskData(CTelProxy* c, int iLineId, int iTaskID, int iDataLen, void* pData)
    {
        return 0;
    }

    /// <summary>
    /// Each Raise method finds the managed client through the gcroot at offset 4 of the proxy,
    /// turns C strings into managed strings, calls the matching event and returns 0.
    /// AllocClientHandle and SetClient must have run first.
    /// </summary>
    internal static unsafe int RaiseDialogicEvent(CTelProxy* _this, int hLine, int hCall, int lEvent, sbyte* strEvent, int iParam1, int iParam2, int iParam3, sbyte* zsParam1, sbyte* zsParam2, sbyte* zsParam3)
    {
        GetClient((gcroot*)((int)_this + 4)).evDialogic(hLine, hCall, lEvent, new string(strEvent), iParam1, iParam2, iParam3, new string(zsParam1), new string(zsParam2), new string(zsParam3));
        return 0;
    }

    internal static unsafe int RaiseGenericEvent(CTelProxy* c, int iEventClassID, sbyte* sEventClassName, int hLine, int hCall, int iEventID, sbyte* sEventName, int iParam1, int iParam2, int iParam3, sbyte* zsParam1, sbyte* zsParam2, sbyte* zsParam3)
    {
        GetClient((gcroot*)((int)c + 4)).evGeneric(iEventClassID, new string(sEventClassName), hLine, hCall, iEventID, new string(sEventName), iParam1, iParam2, iParam3, new string(zsParam1), new string(zsParam2), new string(zsParam3));
        return 0;
    }

    internal static unsafe int RaiseCallStateEvent(CTelProxy* _this, LINEINFOtag* hli, int iLineId, int hCall, int lMsg, sbyte* strMsg, int iParam1, int iParam2, int iParam3, sbyte* zsParam1, sbyte* zsParam2, sbyte* zsParam3)
    {
        GetClient((gcroot*)((int)_this + 4)).evCallState(iLineId, hCall, lMsg, new string(strMsg), iParam1, iParam2, iParam3, new string(zsParam1), new string(zsParam2), new string(zsParam3));
        return 0;
    }

    /// <summary>
    /// Only iLineId, hCall, iParam1 and iParam2 are forwarded; lMsg, strMsg, iParam3 and the three
    /// string parameters are dropped.
    /// </summary>
    internal static unsafe int RaiseDtmfEvent(CTelProxy* _this, int iLineId, int hCall, int lMsg, sbyte* strMsg, int iParam1, int iParam2, int iParam3, sbyte* zsParam1, sbyte* zsParam2, sbyte* zsParam3)
    {
        GetClient((gcroot*)((int)_this + 4)).evDtmf(iLineId, hCall, iParam1, iParam2);
        return 0;
    }

    /// <summary>
    /// Copies the data into a CoTaskMemAlloc block two bytes longer than iCharDataLen, leaving the
    /// extra bytes unwritten. The block is not freed here, so the pointer passes to the evEcRecData
    /// receiver.
    /// </summary>
    internal static unsafe int RaiseEcRecDataEvent(CTelProxy* c, int iLineId, int iCharDataLen, byte* pCharData)
    {
        System.IntPtr intPtr = (System.IntPtr)CoTaskMemAlloc((uint)iCharDataLen + 2u);
        memcpy((void*)intPtr, pCharData, (uint)iCharDataLen);
        GetClient((gcroot*)((int)c + 4)).evEcRecData(iLineId, iCharDataLen, intPtr);
        return 0;
    }

    /// <summary>
    /// Offset 0 of gcroot holds a GCHandle, which AllocClientHandle creates with a null target and
    /// SetClient fills. Calling this after FreeClientHandle is invalid, because the slot is then 0.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe TelProxyClient GetClient(gcroot* c)
    {
        GCHandle gCHandle = (GCHandle)new System.IntPtr(*(int*)c);
        return (TelProxyClient)gCHandle.Target;
    }

    /// <summary>
    /// Replaces the target of the handle made by AllocClientHandle; the handle value in the slot
    /// stays the same.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe gcroot* SetClient(gcroot* this_0, TelProxyClient pValue)
    {
        GCHandle gCHandle = (GCHandle)new System.IntPtr(*(int*)this_0);
        gCHandle.Target = pValue;
        return this_0;
    }

    /// <summary>
    /// Frees the handle and zeroes the slot to mark it released.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeClientHandle(gcroot* c)
    {
        GCHandle gCHandle = (GCHandle)new System.IntPtr(*(int*)c);
        gCHandle.Free();
        *(int*)c = 0;
    }

    /// <summary>
    /// Creates a normal GCHandle with no target and stores it in the slot as a 32-bit integer;
    /// SetClient supplies the target later. The lifecycle is AllocClientHandle, then SetClient,
    /// then GetClient as needed, then FreeClientHandle.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe gcroot* AllocClientHandle(gcroot* c)
    {
        *(int*)c = (int)(System.IntPtr)GCHandle.Alloc(null);
        return c;
    }

    internal static unsafe int InitGC_PARM_BLK_ForOutgoingHmpCall(LINEINFOtag* hli, GC_PARM_BLK* pGcParmBlk, sbyte* szOutgoingHmpCallOtherParamsToUse)
    {
        return 0;
    }

    internal static unsafe int Fax_Rx_Start_Now_HMP_After_Unlisten(LINEINFOtag* hli, sbyte* sFile, sbyte* sOptions)
    {
        return 0;
    }

    /// <summary>
    /// Both the init and release methods of the two timer callback types are empty.
    /// </summary>
    internal static unsafe void MultimediaTimerCallbackInit(CMultimediaTimerCallback* param0)
    {
    }

    internal static unsafe void MultimediaTimerCallbackRelease(CMultimediaTimerCallback* param0)
    {
    }

    internal static unsafe void AnalogProgressTimerCallbackInit(CmmTimerAnalogProgressCallback* param0)
    {
    }

    internal static unsafe void AnalogProgressTimerCallbackRelease(CmmTimerAnalogProgressCallback* param0)
    {
    }
}
