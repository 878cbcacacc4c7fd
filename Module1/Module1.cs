/*
 * Declares, on one static partial class, the shared state and the native entry points that the
 * rest of the program calls directly through raw pointers. The imports cover C runtime string,
 * memory and file routines, Win32 file, timing, threading and synchronization calls, APR pools,
 * hashes and arrays, MRCP client and session calls, an XML parser, a voice activity detector,
 * speech entry points, and a large set of telephony voice, fax and call-control functions. Every
 * member is static, so all callers share one copy of each field. Each extern either names a DLL
 * through DllImport or, marked MethodImpl Unmanaged without DllImport, is bound by the runtime to
 * native code with no library lookup. Arguments cross as bare pointers and integers, so buffer
 * sizes, null terminators and who frees returned memory are always the caller's duty.
 */
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;

internal unsafe partial class Module1
{
    /// <summary>
    /// FixedAddressValueType keeps each of these static fields at one address for the whole life of
    /// the application domain, so native code or pointer arithmetic can keep the field's address
    /// without pinning it; the same attribute on every field below gives each of them that fixed
    /// address. qnb holds a b.Progress value in that fixed storage.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static b.Progress qnb;

    /// <summary>
    /// Like every field here, qnd is shared across all threads with no lock around it, so any code
    /// that reads and writes it from more than one thread has to bring its own ordering.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int qnd;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static b.Progress qne;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int qnj;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static b.Progress qnk;

    /// <summary>
    /// A bool static starts as false, so any code that tests qnm before something assigns it sees
    /// false.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static bool qnm;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static b.Progress qnn;

    /// <summary>
    /// Typed as a pointer to delegate*&lt;void&gt; entries, so adding one to it moves by the size
    /// of one unmanaged function pointer, four bytes in a 32-bit process, and each slot it reaches
    /// can be called with no arguments and no return value.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static delegate*<void>* __onexitend_app_domain;

    /// <summary>
    /// An untyped pointer: nothing in its declaration says what it refers to or what size that is,
    /// so any code using qoa must cast it to the right type before reading through it.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static void* qoa;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int qob;

    /// <summary>
    /// Unsigned, so a count kept here can never go negative; subtracting one from zero wraps to
    /// 4294967295 instead of stopping at zero.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;

    /// <summary>
    /// Shares the element type of __onexitend_app_domain; if the two are read as the ends of one
    /// table, subtracting begin from end gives the count in slots, not bytes, so a gap of 12 bytes
    /// in a 32-bit process is three entries.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static delegate*<void>* __onexitbegin_app_domain;

    /// <summary>
    /// DecodePointer reverses EncodePointer, which transforms a pointer with a per-process value; a
    /// value must be decoded in the process that encoded it before it is dereferenced or called. An
    /// encoded null is not itself null, so test the decoded result. The reliability contract
    /// promises the call neither corrupts state nor fails, which lets it run inside a constrained
    /// execution region, and unlike most imports here it sets no last-error capture.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
    [SuppressUnmanagedCodeSecurity]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    public static extern void* DecodePointer(void* _Ptr);

    /// <summary>
    /// The encoded result is only meaningful to DecodePointer in the same process; storing it and
    /// calling through it without decoding jumps to a transformed address.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
    [SuppressUnmanagedCodeSecurity]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    public static extern void* EncodePointer(void* _Ptr);

    /// <summary>
    /// p1 and p2 give a chunk of bytes and its length, and a nonzero p3 marks the final chunk; feed
    /// chunks in order with p3 zero and end with one call where p3 is nonzero, or the parser can
    /// still be waiting for the rest of the document. When the status is an error,
    /// XML_GetErrorCode, XML_ErrorString and XML_GetCurrentLineNumber below report the cause and
    /// where it happened.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern XML_Status XML_Parse(XML_ParserStruct* p0, sbyte* p1, int p2, int p3);

    /// <summary>
    /// Reports an invalid argument to the runtime's handler and does not return to its caller, so
    /// nothing placed after a call to it in the same path ever runs.
    /// </summary>
    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _invalid_parameter_noinfo_noreturn();

    /// <summary>
    /// EntryPoint carries the full C++ decorated symbol, so the runtime binds by that string alone
    /// and checks nothing else; the C# parameter and return types here must match the types the
    /// native export really takes, because a mismatch goes undetected until the call reads or
    /// writes the wrong bytes. The same holds for every import below that names a decorated entry
    /// point.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?rhp@@YAPADPADH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern sbyte* rhp(sbyte* p0, int p1);

    /// <summary>
    /// The returned text is a fixed message owned by the parser library and must not be freed or
    /// written; pass it the code from XML_GetErrorCode. A code the library doesn't know gives null,
    /// so check before reading.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern sbyte* XML_ErrorString(XML_Error p0);

    /// <summary>
    /// Appends at most p2 characters of p1 and then always a terminator, so the destination needs
    /// strlen(p0) + p2 + 1 bytes; with "ab" already in p0 and p2 = 5, up to 5 bytes are copied
    /// after "ab" plus the null, filling 8 bytes. uint stands in for the native size type here and
    /// in the other length parameters, which matches only in a 32-bit process.
    /// </summary>
    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern sbyte* strncat(sbyte* p0, sbyte* p1, uint p2);

    /// <summary>
    /// Counts UTF-16 code units before the terminating null, not bytes and not user-visible
    /// characters; "abc" gives 3 although it occupies 6 bytes, and a character outside the basic
    /// plane counts as 2.
    /// </summary>
    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint wcslen(char* p0);

    /// <summary>
    /// Skips leading whitespace and stops at the first non-digit, so " 42abc" gives 42; there is no
    /// error result, so "0" and "xyz" both return 0 and the two cases can't be told apart from the
    /// value alone.
    /// </summary>
    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int atoi(sbyte* p0);

    /// <summary>
    /// Gives the byte size of the buffer that __CxxRegisterExceptionObject fills, so a caller sizes
    /// that buffer from this value before registering instead of hard-coding a size.
    /// </summary>
    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int __CxxQueryExceptionSize();

    /// <summary>
    /// Takes a voice device handle as its int, like the other dx_ and ATDX_ functions in this
    /// class; when such a call fails, the reason is read back with ATDV_LASTERR and ATDV_ERRMSGP on
    /// the same handle.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?dx_deltones@@YAHH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dx_deltones(int p0);

    /// <summary>
    /// Compares bytes with case folded and returns a negative, zero or positive value; test the
    /// sign, not for -1 or 1, since the magnitude is not fixed. "ABC" against "abd" is negative.
    /// stricmp, strnicmp and _strnicmp declared below give the same ordering, the latter two
    /// limited to p2 characters.
    /// </summary>
    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int _stricmp(sbyte* p0, sbyte* p1);

    /// <summary>
    /// Writes p1, including its terminator, starting at the null that ends p0, so p0 needs room for
    /// both strings plus one byte; overlapping source and destination give an undefined result.
    /// </summary>
    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern sbyte* strcat(sbyte* p0, sbyte* p1);

    /// <summary>
    /// Releases a parser made by XML_ParserCreate together with its internal buffers; the pointer
    /// is invalid afterwards and must be freed once, so clear any copy of it that might be reused.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void XML_ParserFree(XML_ParserStruct* p0);

    [DllImport("MSVCR120.dll", EntryPoint = "?__CxxDetectRethrow@@YAHPAX@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int __CxxDetectRethrow(void* p0);

    /// <summary>
    /// Undoes one earlier __CxxRegisterExceptionObject on the same buffer; registrations and
    /// unregistrations must pair up one to one.
    /// </summary>
    [DllImport("MSVCR120.dll", EntryPoint = "?__CxxUnregisterExceptionObject@@YAXPAXH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void __CxxUnregisterExceptionObject(void* p0, int p1);

    /// <summary>
    /// StdCall makes the callee pop its own arguments while Cdecl leaves that to the caller; in a
    /// 32-bit process a wrong convention on any import here unbalances the stack after each call.
    /// Returns nonzero on success; each handle from CreateFileA or CreateEventW is closed exactly
    /// once, and the INVALID_HANDLE_VALUE a failed CreateFileA returns is not a handle to close.
    /// </summary>
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int CloseHandle(void* p0);

    /// <summary>
    /// Counts bytes up to the first null; a buffer with no terminator makes it keep reading past
    /// the end of its memory.
    /// </summary>
    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint strlen(sbyte* p0);

    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

    /// <summary>
    /// p0 is an ANSI path in the current code page, so names outside that page can't be expressed
    /// through this form. On failure it returns INVALID_HANDLE_VALUE, all bits set, not null, so
    /// compare against that; the reason is then in the captured last error.
    /// </summary>
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* CreateFileA(sbyte* p0, uint p1, uint p2, _SECURITY_ATTRIBUTES* p3, uint p4, uint p5, void* p6);

    /// <summary>
    /// Returns a text description of the last error on device p0; the string belongs to the
    /// library, so copy it before another call on the device can replace it, and never free it.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?ATDV_ERRMSGP@@YAPADH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern sbyte* ATDV_ERRMSGP(int p0);

    /// <summary>
    /// Copies at most p2 bytes; when p1 is p2 bytes or longer no terminator is written, so copying
    /// "hello" with p2 = 3 leaves "hel" with no null, while a shorter source is padded with nulls
    /// up to p2. Callers must place their own terminator at p0[p2 - 1] when the result is to be
    /// used as a string.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern sbyte* strncpy(sbyte* p0, sbyte* p1, uint p2);

    /// <summary>
    /// The value for parameter p1 always goes by address through p2, even when it is a plain
    /// integer, so pass a pointer to a local holding the value, not the value itself.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?dx_setparm@@YAHHIPAX@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dx_setparm(int p0, uint p1, void* p2);

    /// <summary>
    /// The same truncation and padding rules as strncpy, counted in UTF-16 units: p2 is a count of
    /// characters, not bytes, and no terminator is written when p1 fills all p2 places.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern char* wcsncpy(char* p0, char* p1, uint p2);

    /// <summary>
    /// Orders by the unsigned value of each byte and is case sensitive, so "Z" sorts before "a";
    /// only the sign of the result carries meaning.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int strcmp(sbyte* p0, sbyte* p1);

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dx_TSFStatus();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void delete(void* p0, uint p1);

    /// <summary>
    /// Copies p1 with its terminator, so p0 must hold wcslen(p1) + 1 characters; nothing limits the
    /// count, unlike wcsncpy.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern char* wcscpy(char* p0, char* p1);

    /// <summary>
    /// Finds the first place where p1 occurs in p0, ignoring case, and returns a pointer into p0's
    /// own storage at that spot, or null when there is none; the result stays valid only as long as
    /// p0's buffer does.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern char* StrStrIW(char* p0, char* p1);

    [DllImport("__ext__.dll", EntryPoint = "?dx_adjsv@@YAHHFFF@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dx_adjsv(int p0, ushort p1, ushort p2, ushort p3);

    /// <summary>
    /// Compares at most p2 characters ignoring case, so "HELLOx" and "hello" with p2 = 5 compare
    /// equal and return 0.
    /// </summary>
    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int strnicmp(sbyte* p0, sbyte* p1, uint p2);

    /// <summary>
    /// p0 names the input encoding, or null to let the parser choose; the result is null when
    /// memory runs out, and each parser made here is released once with XML_ParserFree.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern XML_ParserStruct* XML_ParserCreate(sbyte* p0);

    /// <summary>
    /// The @ lets the keyword new serve as the method name; it allocates p0 bytes natively, and the
    /// block is released only through delete.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* @new(uint p0);

    /// <summary>
    /// Returns the code of the last failed call on device p0; read it straight after the failure,
    /// because a later call on the same device can replace it.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?ATDV_LASTERR@@YAHH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ATDV_LASTERR(int p0);

    /// <summary>
    /// Copies until and including p1's terminator with no length limit, so p0 must be at least
    /// strlen(p1) + 1 bytes.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern sbyte* strcpy(sbyte* p0, sbyte* p1);

    /// <summary>
    /// Fills a buffer sized from __CxxQueryExceptionSize; each successful registration is later
    /// matched by __CxxUnregisterExceptionObject on the same buffer.
    /// </summary>
    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int __CxxRegisterExceptionObject(void* p0, void* p1);

    /// <summary>
    /// Copies p2 bytes with no overlap handling: if the two ranges share any bytes the result is
    /// undefined, and memmove further down is the call for that case.
    /// </summary>
    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* memcpy(void* p0, void* p1, uint p2);

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int stricmp(sbyte* p0, sbyte* p1);

    /// <summary>
    /// Reports the line of the parser's current position, counting from 1; after XML_Parse fails it
    /// gives the line where the error was found.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint XML_GetCurrentLineNumber(XML_ParserStruct* p0);

    /// <summary>
    /// Gives the reason for the last failure on the parser p0; pair it with XML_ErrorString for a
    /// message text.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern XML_Error XML_GetErrorCode(XML_ParserStruct* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void rgw(void* p0, uint p1);

    /// <summary>
    /// Releases what a standard-exception data block owns; the block itself stays where the caller
    /// put it.
    /// </summary>
    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void __std_exception_destroy(__std_exception_data* p0);

    /// <summary>
    /// p3 receives the number of bytes actually read, which may be fewer than p2; for a synchronous
    /// handle, a nonzero result with zero bytes read means end of file. Pass null for p4 unless the
    /// handle was opened for overlapped I/O.
    /// </summary>
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ReadFile(void* p0, void* p1, uint p2, uint* p3, _OVERLAPPED* p4);

    /// <summary>
    /// Starts a client made by unimrcp_client_create; the lifecycle is create, register
    /// applications, start, and at the end mrcp_client_shutdown then mrcp_client_destroy, since
    /// destroying a running client frees resources its tasks still use.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int mrcp_client_start(mrcp_client_t* p0);

    /// <summary>
    /// p2 is the key length in bytes, or -1 to treat p1 as a null-terminated string; null comes
    /// back when the key is absent, so a null stored as a value can't be told apart from a missing
    /// key.
    /// </summary>
    [DllImport("LIBAPR-1.DLL", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* apr_hash_get(apr_hash_t* p0, void* p1, int p2);

    /// <summary>
    /// Launches the task's processing thread; the vtable from apt_consumer_task_vtable_get must be
    /// filled in before this call, since handlers set later race with the running task.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int apt_task_start(apt_task_t* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern apr_pool_t* mrcp_client_memory_pool_get(mrcp_client_t* p0);

    /// <summary>
    /// Hands a message taken with apt_task_msg_get to task p0's queue; after this call the task
    /// owns the message, so the caller must not touch or reuse it.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int apt_task_msg_signal(apt_task_t* p0, apt_task_msg_t* p1);

    /// <summary>
    /// Takes a message from the task's pool for the caller to fill and then pass to
    /// apt_task_msg_signal; null means no message could be supplied.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern apt_task_msg_t* apt_task_msg_get(apt_task_t* p0);

    /// <summary>
    /// Gives the generic task inside a consumer task, so that apt_task_start, apt_task_terminate,
    /// apt_task_destroy and the message calls can be applied to it.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern apt_task_t* apt_consumer_task_base_get(apt_consumer_task_t* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int mrcp_client_shutdown(mrcp_client_t* p0);

    /// <summary>
    /// Returns the pointer given as p0 to apt_consumer_task_create, which lets a task handler reach
    /// its owning object without any global.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* apt_consumer_task_object_get(apt_consumer_task_t* p0);

    /// <summary>
    /// p0 is an arbitrary object pointer handed back later by apt_consumer_task_object_get, p1
    /// supplies the messages and p2 owns the task's memory, so p2 must outlive the task.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern apt_consumer_task_t* apt_consumer_task_create(void* p0, apt_task_msg_pool_t* p1, apr_pool_t* p2);

    /// <summary>
    /// Exposes the task's handler table for the caller to fill in before apt_task_start.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern apt_task_vtable_t* apt_consumer_task_vtable_get(apt_consumer_task_t* p0);

    /// <summary>
    /// p0 is the size in bytes of each message's payload, so every message from the pool can carry
    /// that many bytes; memory comes from p1 and lasts until that pool is destroyed.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern apt_task_msg_pool_t* apt_task_msg_pool_create_dynamic(uint p0, apr_pool_t* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int mrcp_client_destroy(mrcp_client_t* p0);

    /// <summary>
    /// Sets the name the task is known by; set it before start so it holds for the task's whole
    /// run.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void apt_task_name_set(apt_task_t* p0, sbyte* p1);

    /// <summary>
    /// Allocates p0 bytes from pool p1; the block can't be freed on its own and lives until the
    /// pool is destroyed, and its contents start undefined rather than zeroed.
    /// </summary>
    [DllImport("LIBAPR-1.DLL", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* apr_palloc(apr_pool_t* p0, uint p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int apt_task_destroy(apt_task_t* p0);

    /// <summary>
    /// A nonzero p1 makes the call wait until the task has ended, so the task is safe to destroy
    /// right after; with zero it only asks the task to stop.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int apt_task_terminate(apt_task_t* p0, int p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* apt_task_object_get(apt_task_t* p0);

    /// <summary>
    /// The hash's memory and all its entries belong to pool p0 and vanish when that pool is
    /// destroyed.
    /// </summary>
    [DllImport("LIBAPR-1.DLL", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern apr_hash_t* apr_hash_make(apr_pool_t* p0);

    /// <summary>
    /// Registers application p1 under the name p2; register before mrcp_client_start so the
    /// application is known when the client's tasks start.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int mrcp_client_application_register(mrcp_client_t* p0, mrcp_application_t* p1, sbyte* p2);

    /// <summary>
    /// A null p3 deletes the entry for the key; the hash keeps the key pointer, not a copy of the
    /// key bytes, so the key's memory must outlive the entry. p2 follows the same length rule as
    /// apr_hash_get.
    /// </summary>
    [DllImport("LIBAPR-1.DLL", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void apr_hash_set(apr_hash_t* p0, void* p1, int p2, void* p3);

    /// <summary>
    /// Builds a client from the configuration found through the directory layout p0; null means the
    /// client couldn't be created and must not be started.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern mrcp_client_t* unimrcp_client_create(apt_dir_layout_t* p0);

    /// <summary>
    /// Returns the object pointer supplied when the application was made, so message handlers can
    /// reach their owner.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* mrcp_application_object_get(mrcp_application_t* p0);

    /// <summary>
    /// Maps completion cause p0 to its text for protocol version p1; the same cause can read
    /// differently across versions, so pass the session's version.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern apt_str_t* mrcp_recog_completion_cause_get(mrcp_recog_completion_cause_e p0, mrcp_version_e p1);

    /// <summary>
    /// Asks for channel p1 to be removed from session p0; the outcome comes back later as a
    /// dispatched message rather than in this result.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int mrcp_application_channel_remove(mrcp_session_t* p0, mrcp_channel_t* p1);

    /// <summary>
    /// Capabilities for a stream in direction p0, with memory from pool p1, so they must not
    /// outlive that pool.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern mpf_stream_capabilities_t* mpf_stream_capabilities_create(mpf_stream_direction_e p0, apr_pool_t* p1);

    /// <summary>
    /// Makes an audio termination whose media callbacks come from vtable p1 and whose formats come
    /// from p2; p3 is passed back to those callbacks, which run on the media thread, so state they
    /// share with other threads needs its own guard.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern mpf_termination_t* mrcp_application_audio_termination_create(mrcp_session_t* p0, mpf_audio_stream_vtable_t* p1, mpf_stream_capabilities_t* p2, void* p3);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern apt_dir_layout_t* mrcp_application_dir_layout_get(mrcp_application_t* p0);

    /// <summary>
    /// Copies exactly p2 bytes and adds a terminator, so the result takes p2 + 1 bytes from pool
    /// p0; an embedded null in the source is copied but shortens the string as later seen.
    /// </summary>
    [DllImport("LIBAPR-1.DLL", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern sbyte* apr_pstrmemdup(apr_pool_t* p0, sbyte* p1, uint p2);

    /// <summary>
    /// Creates a session under application p0 using profile name p1; p2 is kept as the session's
    /// object for later retrieval.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern mrcp_session_t* mrcp_application_session_create(mrcp_application_t* p0, sbyte* p1, void* p2);

    /// <summary>
    /// Adding is asynchronous: a nonzero result means only that the request was accepted, and the
    /// channel is usable once its response arrives through the application's message handler.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int mrcp_application_channel_add(mrcp_session_t* p0, mrcp_channel_t* p1);

    /// <summary>
    /// Starts ending the session; call mrcp_application_session_destroy only after the terminate
    /// response arrives, since the session is still in use until then.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int mrcp_application_session_terminate(mrcp_session_t* p0);

    /// <summary>
    /// p1 is cut to one byte, so memset(p, 0x101, n) writes 0x01 to each of the n bytes.
    /// </summary>
    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* memset(void* p0, int p1, uint p2);

    /// <summary>
    /// Writes the parsed result p0 to the log, using pool p1 for scratch memory.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void nlsml_result_trace(nlsml_result_t* p0, apr_pool_t* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* mrcp_application_channel_object_get(mrcp_channel_t* p0);

    /// <summary>
    /// Builds a path under the layout's data directory for file name p1; the string is allocated
    /// from pool p2 and lasts only as long as that pool.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern sbyte* apt_datadir_filepath_get(apt_dir_layout_t* p0, sbyte* p1, apr_pool_t* p2);

    /// <summary>
    /// Creates a channel of resource type p1 in session p0, carrying audio through termination p2
    /// with RTP settings p3; p4 is kept as the channel's object pointer.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern mrcp_channel_t* mrcp_application_channel_create(mrcp_session_t* p0, uint p1, mpf_termination_t* p2, mpf_rtp_termination_descriptor_t* p3, void* p4);

    /// <summary>
    /// Routes message p1 to the handler in p0 that matches its type and returns that handler's
    /// result, so one application callback can pass every incoming message through here.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int mrcp_application_message_dispatch(mrcp_app_message_dispatcher_t* p0, mrcp_app_message_t* p1);

    /// <summary>
    /// Returns the codec chosen for the channel's source stream; until the channel has been added
    /// and negotiated there may be none to return.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern mpf_codec_descriptor_t* mrcp_application_source_descriptor_get(mrcp_channel_t* p0);

    /// <summary>
    /// Returns a pointer to a new, uninitialized element slot at the end of the array; when the
    /// array grows its storage can move, so element pointers taken before the push may no longer be
    /// valid.
    /// </summary>
    [DllImport("LIBAPR-1.DLL", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* apr_array_push(apr_array_header_t* p0);

    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int fclose(_iobuf* p0);

    /// <summary>
    /// Memory from this pool lives exactly as long as the session, so per-session data allocated
    /// here needs no separate free.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern apr_pool_t* mrcp_application_session_pool_get(mrcp_session_t* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int mrcp_application_session_destroy(mrcp_session_t* p0);

    /// <summary>
    /// p1 is the mode string; on this platform "r" opens in text mode, which turns CR LF into LF,
    /// while "rb" reads bytes unchanged. Null on failure, with the reason in the CRT errno.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern _iobuf* fopen(sbyte* p0, sbyte* p1);

    /// <summary>
    /// Sends message p2 on channel p1 of session p0; the reply comes back asynchronously through
    /// the message handler.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int mrcp_application_message_send(mrcp_session_t* p0, mrcp_channel_t* p1, mrcp_message_t* p2);

    /// <summary>
    /// Parses p1 bytes of result text at p0 into a structure allocated from pool p2; null means the
    /// text could not be parsed.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern nlsml_result_t* nlsml_result_parse(sbyte* p0, uint p1, apr_pool_t* p2);

    /// <summary>
    /// Returns the number of whole items written, each p1 bytes long; a count below p2 means the
    /// write stopped on an error.
    /// </summary>
    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint fwrite(void* p0, uint p1, uint p2, _iobuf* p3);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern apt_str_t* mrcp_application_session_id_get(mrcp_session_t* p0);

    /// <summary>
    /// Builds a path under the layout's variable-data directory, allocated from pool p2.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern sbyte* apt_vardir_filepath_get(apt_dir_layout_t* p0, sbyte* p1, apr_pool_t* p2);

    /// <summary>
    /// Returns the codec chosen for the channel's sink stream, the counterpart of
    /// mrcp_application_source_descriptor_get.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern mpf_codec_descriptor_t* mrcp_application_sink_descriptor_get(mrcp_channel_t* p0);

    /// <summary>
    /// Returns the count of whole items read; a count below p2 means end of file or an error, and a
    /// partly read last item is not counted.
    /// </summary>
    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint fread(void* p0, uint p1, uint p2, _iobuf* p3);

    /// <summary>
    /// Creates an array in pool p0 with room for p1 elements of p2 bytes each; it grows on push,
    /// and every element must be p2 bytes.
    /// </summary>
    [DllImport("LIBAPR-1.DLL", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern apr_array_header_t* apr_array_make(apr_pool_t* p0, int p1, int p2);

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int _wcsnicmp(char* p0, char* p1, uint p2);

    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern sbyte* rhv(sbyte* p0, int p1);

    /// <summary>
    /// The argument must be a value in unsigned-char range or EOF; a negative byte from a signed
    /// char must first be cast through byte, since passing it as is gives an undefined result. The
    /// same rule holds for isprint, toupper and tolower.
    /// </summary>
    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int isspace(int p0);

    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern sbyte* rhw(sbyte* p0, sbyte* p1);

    /// <summary>
    /// Call once with p5 = 0 to learn the needed buffer size in bytes, then again with a buffer
    /// that large; passing -1 as p3 makes both the count and the output include the terminator. p6
    /// and p7 must be null for the UTF-8 code page 65001.
    /// </summary>
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);

    /// <summary>
    /// Reads the decimal separator of the current locale, and returns 0.0 both for "0" and for text
    /// with no number.
    /// </summary>
    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern double atof(sbyte* p0);

    /// <summary>
    /// Marks resource header field p1 of message p0 as present, so the field is written out when
    /// the message is sent; setting a value without this leaves it unsent.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int mrcp_resource_header_property_add(mrcp_message_t* p0, uint p1);

    /// <summary>
    /// Reads at most p1 - 1 bytes, keeps the newline if one arrives first, and always
    /// null-terminates; null means end of file with nothing read, or an error.
    /// </summary>
    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern sbyte* fgets(sbyte* p0, int p1, _iobuf* p2);

    /// <summary>
    /// Base p2 = 0 detects the base from the prefix, so "0x1A" gives 26 and "010" gives 8; p1
    /// receives where parsing stopped. A leading minus is applied by wrapping, so "-1" gives
    /// 4294967295.
    /// </summary>
    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint strtoul(sbyte* p0, sbyte** p1, int p2);

    /// <summary>
    /// Indexes 0, 1 and 2 give stdin, stdout and stderr, from the runtime's own stream table.
    /// </summary>
    internal static _iobuf* __acrt_iob_func(uint p0)
    {
        // Pointer arithmetic scales p0 by the size of one _iobuf record, so index 2 lands two
        // whole stream records past the table start; no range check is made on p0.
        return __iob_func() + p0;
    }

    /// <summary>
    /// Returns the start of the runtime's standard stream table, which __acrt_iob_func indexes.
    /// </summary>
    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern _iobuf* __iob_func();

    /// <summary>
    /// Marks generic header field p1 as present in message p0 so it is sent, the generic-header
    /// counterpart of mrcp_resource_header_property_add.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int mrcp_generic_header_property_add(mrcp_message_t* p0, uint p1);

    /// <summary>
    /// Keeps hidden position state between calls: pass the string on the first call and null on
    /// each later call. It writes nulls into the string, so the buffer must be writable, and runs
    /// of delimiters are skipped: "a,,b" with "," yields "a" then "b" and no empty token.
    /// </summary>
    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern sbyte* strtok(sbyte* p0, sbyte* p1);

    /// <summary>
    /// Builds a request of method p2 for channel p1 in session p0, ready for headers to be set and
    /// for mrcp_application_message_send.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern mrcp_message_t* mrcp_application_message_create(mrcp_session_t* p0, mrcp_channel_t* p1, uint p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int EvHandler_TDX_PLAY(LINEINFOtag* p0, int p1, CTelProxy* p2);

    [DllImport("__ext__.dll", EntryPoint = "?ATFX_PGXFER@@YAHH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ATFX_PGXFER(int p0);

    /// <summary>
    /// Returns null when p0 bytes can't be supplied; the block is released only with free and its
    /// contents start undefined.
    /// </summary>
    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* malloc(uint p0);

    /// <summary>
    /// p1 is an out parameter that receives a pointer, so pass the address of a local sbyte* to be
    /// filled in.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?gc_AlarmName@@YAHPAU_METAEVENT@@PAPAD@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int gc_AlarmName(METAEVENT* p0, sbyte** p1);

    /// <summary>
    /// Sends a fax on device p0 from the list of document entries at p1, with p2 choosing how the
    /// call runs.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?fx_sendfax@@YAHHPAU_dx_iott@@K@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int fx_sendfax(int p0, df_iott* p1, uint p2);

    /// <summary>
    /// Reads why the last call-progress analysis on device p0 ended; meaningful only after such an
    /// analysis has finished.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?ATDX_CPTERM@@YAHH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ATDX_CPTERM(int p0);

    /// <summary>
    /// Milliseconds since boot in 32 bits, wrapping after about 49.7 days; compute elapsed time as
    /// now - start in unsigned arithmetic and it stays right across the wrap: start 4294967000 and
    /// now 200 give 496.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint GetTickCount();

    /// <summary>
    /// Releases call p0 after it has been dropped, the step after gc_DropCall that frees the call's
    /// resources; p1 picks synchronous or asynchronous mode.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?gc_ReleaseCallEx@@YAHHK@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int gc_ReleaseCallEx(int p0, uint p1);

    [DllImport("__ext__.dll", EntryPoint = "?ATDX_FRQHZ@@YAHH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ATDX_FRQHZ(int p0);

    /// <summary>
    /// Stops what is running on channel p0; p1 picks whether the call waits for the stop to finish.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?dx_resetch@@YAHHG@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dx_resetch(int p0, ushort p1);

    /// <summary>
    /// Sets the hook state of device p0 to p1; p2 picks synchronous or asynchronous completion.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?dx_sethook@@YAHHHG@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dx_sethook(int p0, int p1, ushort p2);

    /// <summary>
    /// Like the other ATFX_ functions, this reads a value from fax device p0 about its last or
    /// current session, so it is read after the event that ends the step in question.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?ATFX_CODING@@YAHH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ATFX_CODING(int p0);

    [DllImport("__ext__.dll", EntryPoint = "?ATFX_RESLN@@YAHH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ATFX_RESLN(int p0);

    /// <summary>
    /// Sets the length of open descriptor p0 to p1 bytes, padding with zeros or cutting off the
    /// tail; returns 0 on success and -1 on failure, and the int size caps it below 2 GB.
    /// </summary>
    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int _chsize(int p0, int p1);

    /// <summary>
    /// p2 is an out parameter that receives a pointer to rerouting information produced by the
    /// library.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?gc_InitXfer@@YAHHPAU_GC_PARM_BLK@@PAPAU_GC_REROUTING_INFO@@K@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int gc_InitXfer(int p0, GC_PARM_BLK* p1, GC_REROUTING_INFO** p2, uint p3);

    [DllImport("__ext__.dll", EntryPoint = "?fx_getDIS@@YAHHPAU_DF_DIS@@@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int fx_getDIS(int p0, DF_DIS* p1);

    [DllImport("__ext__.dll", EntryPoint = "?ATDX_CONNTYPE@@YAHH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ATDX_CONNTYPE(int p0);

    /// <summary>
    /// Fills p0 with details of the last call-control failure, so call it immediately after the
    /// failing call, before any other call-control call.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int gc_ErrorInfo(GC_INFO* p0);

    [DllImport("__ext__.dll", EntryPoint = "?ATDX_LONGLOW@@YAHH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ATDX_LONGLOW(int p0);

    /// <summary>
    /// Invokes a transfer on a call; p2 is the destination string, p4 a timeout and p5 the
    /// completion mode.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?gc_InvokeXfer@@YAHHHPADPAU_GC_MAKECALL_BLK@@HK@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int gc_InvokeXfer(int p0, int p1, sbyte* p2, GC_MAKECALL_BLK* p3, int p4, uint p5);

    [DllImport("__ext__.dll", EntryPoint = "?ATDX_CRTNID@@YAHH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ATDX_CRTNID(int p0);

    /// <summary>
    /// FILETIME counts 100-nanosecond units since 1601; fields out of range, such as a month of 13,
    /// make it return zero instead of converting.
    /// </summary>
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int SystemTimeToFileTime(_SYSTEMTIME* p0, _FILETIME* p1);

    /// <summary>
    /// free(null) does nothing, so clearing a pointer after freeing it makes a repeated free
    /// harmless.
    /// </summary>
    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void free(void* p0);

    /// <summary>
    /// Returns null on success and the handle itself on failure, the reverse of most calls here; it
    /// releases buffers that FormatMessageW allocates for the caller.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* LocalFree(void* p0);

    /// <summary>
    /// Seconds since the start of 1970 in UTC as 64 bits; p0 may be null when only the result is
    /// wanted.
    /// </summary>
    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern long _time64(long* p0);

    /// <summary>
    /// The int offset limits it to positions under 2 GB; returns the new position, or -1 on
    /// failure.
    /// </summary>
    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int _lseek(int p0, int p1, int p2);

    /// <summary>
    /// Blocks the calling thread until an event arrives or p0 runs out; the event is then read with
    /// gc_GetMetaEvent before the next wait.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int sr_waitevt(int p0);

    /// <summary>
    /// Fills p0 with local time; GetSystemTime further down gives UTC, so use one of them
    /// consistently when times are compared.
    /// </summary>
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void GetLocalTime(_SYSTEMTIME* p0);

    /// <summary>
    /// Answers call p0 after p1 rings, completing synchronously or asynchronously by p2.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?gc_AnswerCall@@YAHHHK@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int gc_AnswerCall(int p0, int p1, uint p2);

    /// <summary>
    /// Reads parameter p1 of fax device p0 into the memory at p2, which must be large enough for
    /// that parameter's type.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?fx_getparm@@YAHHIPAX@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int fx_getparm(int p0, uint p1, void* p2);

    [DllImport("__ext__.dll", EntryPoint = "?ATDX_STATE@@YAHH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ATDX_STATE(int p0);

    [DllImport("__ext__.dll", EntryPoint = "?ATDX_FRQDUR2@@YAHH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ATDX_FRQDUR2(int p0);

    /// <summary>
    /// Points at the calling thread's own errno, so it reflects only CRT calls made on that thread;
    /// read it right after the call that failed.
    /// </summary>
    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int* _errno();

    /// <summary>
    /// Discards digits already collected on device p0, so the next digit collection starts empty.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?dx_clrdigbuf@@YAHH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dx_clrdigbuf(int p0);

    /// <summary>
    /// Plays the data described by p1 on device p0, stopping on the conditions in p2, in format p3;
    /// in asynchronous mode p4 makes the call return before playback ends, so the structures at p1
    /// to p3 should stay in place until the completion event.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?dx_playiottdata@@YAHHPAU_dx_iott@@PAUdv_tpt@@PAU_DX_XPB@@G@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dx_playiottdata(int p0, dx_iott* p1, dv_tpt* p2, DX_XPB* p3, ushort p4);

    [DllImport("__ext__.dll", EntryPoint = "?ATFX_ESTAT@@YAHH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ATFX_ESTAT(int p0);

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int gc_SndMsg(int p0, int p1, int p2, GC_IE_BLK* p3);

    /// <summary>
    /// Closes a descriptor from the voice library's own file calls; it is not interchangeable with
    /// _close on the C runtime's descriptors.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?dx_fileclose@@YAHH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dx_fileclose(int p0);

    /// <summary>
    /// Chooses with mask p1 which events device p0 reports; events outside the mask are never
    /// delivered.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?dx_setevtmsk@@YAHHI@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dx_setevtmsk(int p0, uint p1);

    /// <summary>
    /// Without the replace-existing flag in p2 the move fails when p1 already exists; returns
    /// nonzero on success.
    /// </summary>
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int MoveFileExA(sbyte* p0, sbyte* p1, uint p2);

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int _strnicmp(sbyte* p0, sbyte* p1, uint p2);

    [DllImport("__ext__.dll", EntryPoint = "?ATDX_TERMMSK@@YAHH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ATDX_TERMMSK(int p0);

    /// <summary>
    /// Returns the number of bytes actually written, which can be fewer than p2, or -1 on error.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int _write(int p0, void* p1, uint p2);

    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int _close(int p0);

    /// <summary>
    /// p1 receives the calling number with no length given, so the buffer must be big enough for
    /// the longest value the library can return.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?gc_GetANI@@YAHHPAD@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int gc_GetANI(int p0, sbyte* p1);

    [DllImport("__ext__.dll", EntryPoint = "?ATFX_SPEED@@YAHH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ATFX_SPEED(int p0);

    /// <summary>
    /// p1 receives the call's state, so pass the address of a local int.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?gc_GetCallState@@YAHHPAH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int gc_GetCallState(int p0, int* p1);

    [DllImport("__ext__.dll", EntryPoint = "?gc_Close@@YAHH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int gc_Close(int p0);

    /// <summary>
    /// Reads the thread's last error at the moment of the call, which the runtime itself can change
    /// between calls; for imports declared with SetLastError = true, Marshal.GetLastWin32Error
    /// returns the value captured right after each call.
    /// </summary>
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint GetLastError();

    /// <summary>
    /// p5 counts UTF-16 characters, not bytes; with the allocate-buffer flag the call allocates the
    /// message itself and writes its address through p4, which is then freed with LocalFree.
    /// Returns the characters written without the terminator, or 0 on failure.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint FormatMessageW(uint p0, void* p1, uint p2, uint p3, char* p4, uint p5, sbyte** p6);

    /// <summary>
    /// Fills p0 with the event most recently received by sr_waitevt, so it belongs right after the
    /// wait and before the next one.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?gc_GetMetaEvent@@YAHPAU_METAEVENT@@@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int gc_GetMetaEvent(METAEVENT* p0);

    [DllImport("__ext__.dll", EntryPoint = "?ATDX_FRQDUR@@YAHH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ATDX_FRQDUR(int p0);

    /// <summary>
    /// A nonzero p1 makes a manual-reset event, which stays signaled until ResetEvent, while zero
    /// releases one waiter and then resets itself; p2 sets the starting state. Failure gives null,
    /// not INVALID_HANDLE_VALUE, and a name that already exists opens that event.
    /// </summary>
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* CreateEventW(_SECURITY_ATTRIBUTES* p0, int p1, int p2, char* p3);

    [DllImport("__ext__.dll", EntryPoint = "?ATFX_WIDTH@@YAHH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ATFX_WIDTH(int p0);

    [DllImport("__ext__.dll", EntryPoint = "?gc_GetNetCRV@@YAHHPAH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int gc_GetNetCRV(int p0, int* p1);

    [DllImport("__ext__.dll", EntryPoint = "?ATDX_FRQHZ2@@YAHH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ATDX_FRQHZ2(int p0);

    [DllImport("__ext__.dll", EntryPoint = "?ATDX_ANSRSIZ@@YAHH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ATDX_ANSRSIZ(int p0);

    [DllImport("__ext__.dll", EntryPoint = "?ATFX_BSTAT@@YAHH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ATFX_BSTAT(int p0);

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int _sopen_dispatch(sbyte* p0, int p1, int p2, int p3, int* p4, int p5);

    /// <summary>
    /// Accepts incoming call p0 before answering; p1 sets the rings and p2 the completion mode.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int gc_AcceptCall(int p0, int p1, uint p2);

    [DllImport("__ext__.dll", EntryPoint = "?ATDX_CPERROR@@YAHH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ATDX_CPERROR(int p0);

    /// <summary>
    /// The int offset limits positioning to under 2 GB; returns 0 on success and nonzero otherwise.
    /// </summary>
    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int fseek(_iobuf* p0, int p1, int p2);

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ATDX_FRQHZ3(int p0);

    /// <summary>
    /// On failure it returns null and leaves the old block in place, so keep the old pointer until
    /// the result is checked; assigning the result straight over the only pointer loses the block.
    /// </summary>
    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* realloc(void* p0, uint p1);

    /// <summary>
    /// Returns WAIT_OBJECT_0 (0) when signaled, WAIT_TIMEOUT (0x102) when p1 milliseconds pass, or
    /// WAIT_FAILED (0xFFFFFFFF) on error; p1 = 0xFFFFFFFF waits with no limit.
    /// </summary>
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint WaitForSingleObject(void* p0, uint p1);

    /// <summary>
    /// p1 receives the source object ID of the alarm in event p0, so pass the address of a local
    /// uint.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?gc_AlarmSourceObjectID@@YAHPAU_METAEVENT@@PAK@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int gc_AlarmSourceObjectID(METAEVENT* p0, uint* p1);

    [DllImport("__ext__.dll", EntryPoint = "?gc_Extension@@YAHHHHPAU_GC_PARM_BLK@@PAPAU1@K@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int gc_Extension(int p0, int p1, byte p2, GC_PARM_BLK* p3, GC_PARM_BLK** p4, uint p5);

    /// <summary>
    /// Resets line device p0, ending any call on it, in the mode chosen by p1.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?gc_ResetLineDev@@YAHHK@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int gc_ResetLineDev(int p0, uint p1);

    [DllImport("__ext__.dll", EntryPoint = "?ATFX_ECM@@YAHH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ATFX_ECM(int p0);

    /// <summary>
    /// Must be called by the thread that owns the section, once for each Enter or successful
    /// TryEnter; the section is released to other threads only when the count returns to zero.
    /// </summary>
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void LeaveCriticalSection(_RTL_CRITICAL_SECTION* p0);

    /// <summary>
    /// Frees a parameter block, so blocks created through the utility calls are released here and
    /// not with free.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?gc_util_delete_parm_blk@@YAXPAU_GC_PARM_BLK@@@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void gc_util_delete_parm_blk(GC_PARM_BLK* p0);

    /// <summary>
    /// Dials the string p1 on device p0; p2 may point to call-progress settings, which are cleared
    /// with dx_clrcap before setting any fields.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?dx_dial@@YAHHPADPAUDX_CAP@@G@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dx_dial(int p0, sbyte* p1, dx_cap* p2, ushort p3);

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ATDX_FRQDUR3(int p0);

    /// <summary>
    /// Returns a malloc copy of p0 that the caller frees with free; null when memory runs out.
    /// </summary>
    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern sbyte* strdup(sbyte* p0);

    /// <summary>
    /// Returns the file's length in bytes, or -1 on error; the int result caps it below 2 GB.
    /// </summary>
    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int _filelength(int p0);

    [DllImport("__ext__.dll", EntryPoint = "?ATFX_TERMMSK@@YAHH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ATFX_TERMMSK(int p0);

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ATFX_STATE(int p0);

    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int toupper(int p0);

    /// <summary>
    /// Reads the line status of device p0; like the other ATDX_ readers, an error comes back as a
    /// value that ATDV_LASTERR explains.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?ATDX_LINEST@@YAHH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ATDX_LINEST(int p0);

    [DllImport("__ext__.dll", EntryPoint = "?dx_gtextcallid@@YAHHHPAE@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dx_gtextcallid(int p0, int p1, byte* p2);

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int gc_AlarmNumber(METAEVENT* p0, int* p1);

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int gc_GetCallInfo(int p0, int p1, sbyte* p2);

    /// <summary>
    /// p2 is an out parameter that receives a pointer to the alarm's name string.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?gc_AlarmNumberToName@@YAHKHPAPAD@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int gc_AlarmNumberToName(uint p0, int p1, sbyte** p2);

    [DllImport("__ext__.dll", EntryPoint = "?gc_GetLinedevState@@YAHHHPAH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int gc_GetLinedevState(int p0, int p1, int* p2);

    /// <summary>
    /// Re-entrant on one thread: a thread that already owns the section enters again at once, and
    /// each entry needs its own LeaveCriticalSection. The section must first be set up with
    /// InitializeCriticalSection or InitializeCriticalSectionAndSpinCount.
    /// </summary>
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void EnterCriticalSection(_RTL_CRITICAL_SECTION* p0);

    /// <summary>
    /// Stops the operation running on device p0, waiting or not by p1.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dx_stopch(int p0, ushort p1);

    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int isprint(int p0);

    /// <summary>
    /// Zeroes the block, and returns null when p0 * p1 won't fit in a size, instead of wrapping to
    /// a small block.
    /// </summary>
    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* calloc(uint p0, uint p1);

    /// <summary>
    /// Returns p0 - p1 in seconds, so the order matters: (100, 40) gives 60 and (40, 100) gives
    /// -60.
    /// </summary>
    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern double _difftime64(long p0, long p1);

    /// <summary>
    /// Waits for an incoming call on line device p0; p1 receives the call reference, p3 is a
    /// timeout and p4 the completion mode.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?gc_WaitCall@@YAHHPAH0Y08HK@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int gc_WaitCall(int p0, int* p1, GC_WAITCALL_BLK* p2, int p3, uint p4);

    /// <summary>
    /// p1 receives the dialed number with no length given, so it needs room for the longest value
    /// the library returns.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?gc_GetDNIS@@YAHHPAD@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int gc_GetDNIS(int p0, sbyte* p1);

    [DllImport("__ext__.dll", EntryPoint = "?fx_getDCS@@YAHHPAU_DF_DCS@@@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int fx_getDCS(int p0, DF_DCS* p1);

    [DllImport("__ext__.dll", EntryPoint = "?ATDX_SHORTLOW@@YAHH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ATDX_SHORTLOW(int p0);

    /// <summary>
    /// Returns nonzero when the section was entered, including by a thread that already owns it,
    /// and zero at once without waiting otherwise; call LeaveCriticalSection only after a nonzero
    /// result.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int TryEnterCriticalSection(_RTL_CRITICAL_SECTION* p0);

    [DllImport("__ext__.dll", EntryPoint = "?dx_chgfreq@@YAHHHHHH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dx_chgfreq(int p0, int p1, int p2, int p3, int p4);

    [DllImport("__ext__.dll", EntryPoint = "?dx_chgrepcnt@@YAHHH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dx_chgrepcnt(int p0, int p1);

    [DllImport("__ext__.dll", EntryPoint = "?dx_distone@@YAHHHH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dx_distone(int p0, int p1, int p2);

    [DllImport("__ext__.dll", EntryPoint = "?dx_bldstcad@@YAHIIIIIIII@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dx_bldstcad(uint p0, uint p1, uint p2, uint p3, uint p4, uint p5, uint p6, uint p7);

    [DllImport("__ext__.dll", EntryPoint = "?dx_chgdur@@YAHHHHHH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dx_chgdur(int p0, int p1, int p2, int p3, int p4);

    [DllImport("__ext__.dll", EntryPoint = "?dx_blddt@@YAHIIIIII@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dx_blddt(uint p0, uint p1, uint p2, uint p3, uint p4, uint p5);

    [DllImport("__ext__.dll", EntryPoint = "?dx_enbtone@@YAHHHH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dx_enbtone(int p0, int p1, int p2);

    /// <summary>
    /// Adds a tone to device p0 for detection; p1 and p2 pass as single bytes.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?dx_addtone@@YAHHEE@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dx_addtone(int p0, byte p1, byte p2);

    [DllImport("__ext__.dll", EntryPoint = "?dx_blddtcad@@YAHIIIIIIIIII@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dx_blddtcad(uint p0, uint p1, uint p2, uint p3, uint p4, uint p5, uint p6, uint p7, uint p8, uint p9);

    [DllImport("__ext__.dll", EntryPoint = "?dx_bldst@@YAHIIII@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dx_bldst(uint p0, uint p1, uint p2, uint p3);

    /// <summary>
    /// Connecting two devices takes one device's transmit slot, filled into an sc_tsinfo by one of
    /// the getxmitslot calls, and passes it to the other device's listen call; each device family
    /// here has its own pair of those calls.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?ag_listen@@YAHHPAU_SC_TSINFO@@@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ag_listen(int p0, sc_tsinfo* p1);

    [DllImport("__ext__.dll", EntryPoint = "?dt_getxmitslot@@YAHHPAU_SC_TSINFO@@@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dt_getxmitslot(int p0, sc_tsinfo* p1);

    [DllImport("__ext__.dll", EntryPoint = "?dt_close@@YAHH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dt_close(int p0);

    [DllImport("__ext__.dll", EntryPoint = "?dx_listen@@YAHHPAU_SC_TSINFO@@@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dx_listen(int p0, sc_tsinfo* p1);

    /// <summary>
    /// Starts a blind transfer of call p0 to destination p1 with timeout p3 and completion mode p4.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?gc_BlindTransfer@@YAHHPADPAU_GC_MAKECALL_BLK@@HK@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int gc_BlindTransfer(int p0, sbyte* p1, GC_MAKECALL_BLK* p2, int p3, uint p4);

    [DllImport("__ext__.dll", EntryPoint = "?dt_listen@@YAHHPAU_SC_TSINFO@@@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dt_listen(int p0, sc_tsinfo* p1);

    [DllImport("__ext__.dll", EntryPoint = "?dx_getxmitslot@@YAHHPAU_SC_TSINFO@@@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dx_getxmitslot(int p0, sc_tsinfo* p1);

    [DllImport("__ext__.dll", EntryPoint = "?fx_listen@@YAHHPAU_SC_TSINFO@@@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int fx_listen(int p0, sc_tsinfo* p1);

    [DllImport("__ext__.dll", EntryPoint = "?dx_close@@YAHH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dx_close(int p0);

    [DllImport("__ext__.dll", EntryPoint = "?gc_GetXmitSlot@@YAHHPAU_SC_TSINFO@@@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int gc_GetXmitSlot(int p0, sc_tsinfo* p1);

    [DllImport("__ext__.dll", EntryPoint = "?gc_Listen@@YAHHPAU_SC_TSINFO@@K@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int gc_Listen(int p0, sc_tsinfo* p1, uint p2);

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dx_fileerrno();

    [DllImport("__ext__.dll", EntryPoint = "?fx_getxmitslot@@YAHHPAU_SC_TSINFO@@@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int fx_getxmitslot(int p0, sc_tsinfo* p1);

    /// <summary>
    /// Returns the name of device p0; the string belongs to the library and is not freed by the
    /// caller.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern sbyte* ATDV_NAMEP(int p0);

    [DllImport("__ext__.dll", EntryPoint = "?ag_getxmitslot@@YAHHPAU_SC_TSINFO@@@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ag_getxmitslot(int p0, sc_tsinfo* p1);

    /// <summary>
    /// Atomically adds p1 to the value at p0 and returns the value from before the add: with 5
    /// stored and p1 = 1 it returns 5 and leaves 6. Adding 0xFFFFFFFF takes one away by wraparound.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint _InterlockedExchangeAdd(uint* p0, uint p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void AzureAI_STT_OnAudioReceived(void* p0, byte* p1, int p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int synthesizer_aa_read(void* p0, sbyte* p1, int p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void AzureAI_STT_Recognize_Stop(void* p0);

    /// <summary>
    /// MarshalAs U1 makes the result a one-byte bool; without it the marshaller would read a
    /// four-byte BOOL and pick up whatever is in the upper three bytes. Every bool-returning import
    /// in this group carries the same attribute.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool AzureAI_STT_Recognize_Start(void* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void AzureAI_TTS_SynthesizerDestroy(void* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool SynthesizeTextWithProsody(void* p0, char* p1, int p2, int p3);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool SaveToWavFile(void* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool SynthesizeTextAsync(void* p0, char* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void StopSynthesis(void* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool ListVoicesForLocale(void* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool SynthesizeSsmlAsync(void* p0, char* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* rgx(uint p0);

    /// <summary>
    /// p1 is in and out: on entry the buffer size in characters including the terminator, on return
    /// the name's length without it; a buffer that is too small makes the call fail.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int GetComputerNameA(sbyte* p0, uint* p1);

    /// <summary>
    /// Fills p0 with UTC time, the counterpart of GetLocalTime.
    /// </summary>
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void GetSystemTime(_SYSTEMTIME* p0);

    /// <summary>
    /// Compares at most p2 bytes, stopping early at a null; "abcx" and "abcy" with p2 = 3 compare
    /// equal.
    /// </summary>
    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int strncmp(sbyte* p0, sbyte* p1, uint p2);

    /// <summary>
    /// Returns nonzero when p0 names an existing file or directory; it doesn't say which of the two
    /// it is.
    /// </summary>
    [DllImport("SHLWAPI.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int PathFileExistsA(sbyte* p0);

    /// <summary>
    /// Sleep(0) gives up the rest of the time slice; other waits are rounded to the system timer
    /// period, which timeBeginPeriod can shorten.
    /// </summary>
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void Sleep(uint p0);

    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint GetCurrentThreadId();

    /// <summary>
    /// p1 holds the low 32 bits and p2 the high part of the move, in and out;
    /// INVALID_SET_FILE_POINTER (0xFFFFFFFF) can also be a valid low part when p2 is used, so
    /// failure is confirmed only by checking the last error as well.
    /// </summary>
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint SetFilePointer(void* p0, int p1, int* p2, uint p3);

    /// <summary>
    /// Spins up to p1 times before sleeping when the section is taken, which helps sections held
    /// briefly on multi-core machines; returns nonzero on success, and the section is released with
    /// DeleteCriticalSection when done.
    /// </summary>
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int InitializeCriticalSectionAndSpinCount(_RTL_CRITICAL_SECTION* p0, uint p1);

    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint GetProcessId(void* p0);

    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int WriteFile(void* p0, void* p1, uint p2, uint* p3, _OVERLAPPED* p4);

    /// <summary>
    /// Returns a pseudo-handle that stands for the calling process; it needs no CloseHandle and
    /// means nothing to another process.
    /// </summary>
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* GetCurrentProcess();

    /// <summary>
    /// Writes a dump of process p0 (id p1) to open file p2 at detail p3; p4 is null outside an
    /// exception handler. Calls into this library are single-threaded, so concurrent dumps have to
    /// be serialized by the caller.
    /// </summary>
    [DllImport("DBGHELP.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int MiniDumpWriteDump(void* p0, uint p1, void* p2, _MINIDUMP_TYPE p3, _MINIDUMP_EXCEPTION_INFORMATION* p4, _MINIDUMP_USER_STREAM_INFORMATION* p5, _MINIDUMP_CALLBACK_INFORMATION* p6);

    /// <summary>
    /// Returns null on failure; each successful load raises the library's reference count, which a
    /// later free lowers.
    /// </summary>
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern HINSTANCE__* LoadLibraryA(sbyte* p0);

    /// <summary>
    /// Call once with p5 = 0 to learn the size needed in UTF-16 units, then again with a buffer
    /// that large; p3 = -1 counts and writes the terminator too.
    /// </summary>
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int MultiByteToWideChar(uint p0, uint p1, sbyte* p2, int p3, char* p4, int p5);

    /// <summary>
    /// Returns the previous suspend count, and the thread runs only when the count reaches zero;
    /// 0xFFFFFFFF means failure.
    /// </summary>
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint ResumeThread(void* p0);

    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int SetThreadPriority(void* p0, int p1);

    /// <summary>
    /// The block is freed with CoTaskMemFree, the same allocator the marshaller uses for memory it
    /// takes over.
    /// </summary>
    [DllImport("OLE32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* CoTaskMemAlloc(uint p0);

    /// <summary>
    /// Resets every field of the structure at p0 to its default, so fields set before this call are
    /// lost.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void dx_clrcap(dx_cap* p0);

    [DllImport("__ext__.dll", EntryPoint = "?gc_SetCallingNum@@YAHHPAD@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int gc_SetCallingNum(int p0, sbyte* p1);

    /// <summary>
    /// p1 receives the new call's reference; p2 is the number to call, p4 a timeout and p5 the
    /// completion mode.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?gc_MakeCall@@YAHHPAHPADPAU_GC_MAKECALL_BLK@@HK@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int gc_MakeCall(int p0, int* p1, sbyte* p2, GC_MAKECALL_BLK* p3, int p4, uint p5);

    [DllImport("__ext__.dll", EntryPoint = "?ATFX_TFNOTAG@@YAHH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ATFX_TFNOTAG(int p0);

    /// <summary>
    /// Returns a font handle, or null when no font can be made from the fourteen settings; the
    /// handle is a system object that stays allocated until it is deleted.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern HFONT__* CreateFontA(int p0, int p1, int p2, int p3, int p4, uint p5, uint p6, uint p7, uint p8, uint p9, uint p10, uint p11, uint p12, sbyte* p13);

    [DllImport("__ext__.dll", EntryPoint = "?fx_setparm@@YAHHIPAX@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int fx_setparm(int p0, uint p1, void* p2);

    [DllImport("__ext__.dll", EntryPoint = "?ATFX_TFBADTAG@@YAHH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ATFX_TFBADTAG(int p0);

    [DllImport("__ext__.dll", EntryPoint = "?fx_initstat@@YAHHH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int fx_initstat(int p0, int p1);

    /// <summary>
    /// Returns how many fonts were added from file p0, 0 on failure; the fonts stay available until
    /// removed or until the session ends.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int AddFontResourceA(sbyte* p0);

    [DllImport("__ext__.dll", EntryPoint = "?ATFX_BADIOTT@@YAPAU_dx_iott@@H@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern df_iott* ATFX_BADIOTT(int p0);

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern HFONT__* CreateFontIndirectA(tagLOGFONTA* p0);

    /// <summary>
    /// Receives a fax on device p0 into the file named p1, with p2 setting the mode.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?fx_rcvfax@@YAHHPADK@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int fx_rcvfax(int p0, sbyte* p1, uint p2);

    /// <summary>
    /// Fills the entry at p0 with file descriptor p1 and the values p2 and p3, ready for
    /// fx_sendfax.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?fx_setiott@@YAXPAU_dx_iott@@HGG@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void fx_setiott(df_iott* p0, int p1, ushort p2, ushort p3);

    /// <summary>
    /// p1 receives the board count for the class named p0, so pass the address of a local int.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int sr_getboardcnt(sbyte* p0, int* p1);

    /// <summary>
    /// Returns an array of channel name strings owned by the library; it has one entry per
    /// sub-device as counted by ATDV_SUBDEVS, and reading past that count leaves the array.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?ATDX_CHNAMES@@YAPAPADH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern sbyte** ATDX_CHNAMES(int p0);

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern NCMRetCode NCM_StartSystem();

    /// <summary>
    /// Copies at most p4 - 1 characters plus a terminator and returns the characters copied; a
    /// missing key yields p2. A file name in p5 without a path is looked up in the Windows
    /// directory, not the current one.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint GetPrivateProfileStringA(sbyte* p0, sbyte* p1, sbyte* p2, sbyte* p3, uint p4, sbyte* p5);

    /// <summary>
    /// Undoes one apr_initialize; APR is torn down only when every initialize has its terminate.
    /// </summary>
    [DllImport("LIBAPR-1.DLL", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void apr_terminate();

    /// <summary>
    /// Returns p2 when the key is missing; otherwise the leading digits of the value are read, so
    /// "12abc" gives 12.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint GetPrivateProfileIntA(sbyte* p0, sbyte* p1, int p2, sbyte* p3);

    [DllImport("__ext__.dll", EntryPoint = "?gc_StopTrace@@YAHH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int gc_StopTrace(int p0);

    [DllImport("NMS60.BIN/gcddr_api.dll", EntryPoint = "?NCM_GetValueEx@@YA?AW4NCMRetCode@@PAVNCMString@@000PAPAU_NCMValueEx@@@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern NCMRetCode NCM_GetValueEx(NCMString* p0, NCMString* p1, NCMString* p2, _NCMValueEx** p3);

    /// <summary>
    /// With the continuous flag (0x80000000) the state lasts until the next such call; returns the
    /// previous state, or 0 on failure.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint SetThreadExecutionState(uint p0);

    /// <summary>
    /// The process heap belongs to the process and is never destroyed or closed; blocks come from
    /// HeapAlloc and go back with HeapFree on that same heap.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* GetProcessHeap();

    /// <summary>
    /// No thread may own or wait on the section when it is deleted, and it can't be entered again
    /// until it is initialized anew.
    /// </summary>
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);

    [DllImport("NMS60.BIN/ctadll.dll", EntryPoint = "?dt_getctinfo@@YAHHPAVNMS_DEVICE_INFO@@@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dt_getctinfo(int p0, ct_devinfo* p1);

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint GetPriorityClass(void* p0);

    /// <summary>
    /// Flag p1 = 8 zeroes the block; without the exception-generating flag, failure returns null.
    /// Only HeapFree on the same heap p0 releases it.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* HeapAlloc(void* p0, uint p1, uint p2);

    [DllImport("__ext__.dll", EntryPoint = "?dx_initcallp@@YAHH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dx_initcallp(int p0);

    /// <summary>
    /// Starts call-control libraries before any line device is opened with gc_OpenEx; gc_Stop ends
    /// them once all devices are closed.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?gc_Start@@YAHPAU_GC_START_STRUCT@@@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int gc_Start(GC_START_STRUCT* p0);

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int GetThreadPriority(void* p0);

    /// <summary>
    /// Counts per second of the counter QueryPerformanceCounter reads; elapsed seconds are (end -
    /// start) / frequency, so 30000000 counts at 10000000 per second is 3 seconds. The frequency is
    /// fixed while the system runs, so one reading suffices.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int QueryPerformanceFrequency(_LARGE_INTEGER* p0);

    [DllImport("NMS60.BIN/gcddr_api.dll", EntryPoint = "?NCM_GetSystemState@@YA?AW4NCMRetCode@@PAVNCMSystemState@@@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern NCMRetCode NCM_GetSystemState(NCMSystemState* p0);

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ec_resetch(int p0, ushort p1);

    /// <summary>
    /// Shuts down or restarts machine p0, with p2 as a grace period in seconds and p3 and p4 the
    /// flags and reason; it needs the shutdown privilege and returns 0 on success.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint InitiateShutdownA(sbyte* p0, sbyte* p1, uint p2, uint p3, uint p4);

    /// <summary>
    /// Opens device p0 with flags p1 and returns its handle, or -1 on failure; the handle is what
    /// every dx_ and ATDX_ call on that device takes.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?dx_open@@YAHPADH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dx_open(sbyte* p0, int p1);

    /// <summary>
    /// The value for parameter p1 goes by address through p2, as with the other setparm calls.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?sr_setparm@@YAHHHPAX@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int sr_setparm(int p0, int p1, void* p2);

    /// <summary>
    /// The structure goes by value, but the library keeps the function pointers inside it, so
    /// whatever they point at must stay callable for as long as the library may use them.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?dx_setuio@@YAHP6AXPAXHK00@Z@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dx_setuio(dx_uio p0);

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern NCMRetCode NCM_GetInstalledFamilies(NCMString** p0);

    /// <summary>
    /// Moves the position of a descriptor from the voice library's own file calls; p2 selects the
    /// origin, as with _lseek.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?dx_fileseek@@YAHHHH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dx_fileseek(int p0, int p1, int p2);

    /// <summary>
    /// Ends what gc_Start started; every device opened with gc_OpenEx is closed first.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?gc_Stop@@YAHXZ", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int gc_Stop();

    /// <summary>
    /// Returns bytes read, which may be fewer than p2, or -1 on failure; the reason is then given
    /// by dx_fileerrno.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?dx_fileread@@YAHHPAXK@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dx_fileread(int p0, void* p1, uint p2);

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern NCMRetCode NCM_GetInstalledDevices(NCMString* p0, NCMString** p1);

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern NCMRetCode NCM_GetVersionInfo(_NCMSysVersion* p0);

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern NCMRetCode NCM_Dealloc(NCMString* p0);

    /// <summary>
    /// Returns bytes written, or -1 on failure with the reason from dx_fileerrno.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?dx_filewrite@@YAHHPAXK@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dx_filewrite(int p0, void* p1, uint p2);

    [DllImport("__ext__.dll", EntryPoint = "?dx_getctinfo@@YAHHPAVNMS_DEVICE_INFO@@@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dx_getctinfo(int p0, ct_devinfo* p1);

    [DllImport("__ext__.dll", EntryPoint = "?dx_getfeaturelist@@YAHHPAU?$feature_list@$0IA@@@@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dx_getfeaturelist(int p0, feature_table* p1);

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dt_open(sbyte* p0, int p1);

    /// <summary>
    /// Returns the number of sub-devices of device p0, which bounds the array from ATDX_CHNAMES.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?ATDV_SUBDEVS@@YAHH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ATDV_SUBDEVS(int p0);

    /// <summary>
    /// Destroys the log instance from apt_log_instance_create; logging calls after this have no
    /// instance to write to.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int apt_log_instance_destroy();

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int SetPriorityClass(void* p0, uint p1);

    /// <summary>
    /// Releases block p2 to heap p0, the heap it came from; returns nonzero on success, and the
    /// pointer must not be used afterwards.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int HeapFree(void* p0, uint p1, void* p2);

    /// <summary>
    /// Frees every block, hash and array allocated from the pool and its sub-pools at once, so
    /// every pointer taken from apr_palloc, apr_hash_make, apr_array_make or apr_pstrmemdup on it
    /// becomes invalid.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void apr_pool_destroy(apr_pool_t* p0);

    /// <summary>
    /// Reads a counter whose rate comes from QueryPerformanceFrequency; subtract two readings and
    /// divide by that rate for elapsed time.
    /// </summary>
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int QueryPerformanceCounter(_LARGE_INTEGER* p0);

    [DllImport("__ext__.dll", EntryPoint = "?ATDX_HOOKST@@YAHH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ATDX_HOOKST(int p0);

    /// <summary>
    /// Raises a native C++ exception of the type described by p1 and does not return to its caller.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int gc_StartTrace(int p0, sbyte* p1);

    /// <summary>
    /// p0 receives the new line device handle; p1 names the device, p2 is the mode and p3 an
    /// attribute value the library hands back with that device's events.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?gc_OpenEx@@YAHPAHPADHPAX@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int gc_OpenEx(int* p0, sbyte* p1, int p2, void* p3);

    /// <summary>
    /// Drops call p0 for reason p1; the call is then released with gc_ReleaseCallEx.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?gc_DropCall@@YAHHHK@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int gc_DropCall(int p0, int p1, uint p2);

    /// <summary>
    /// Opens fax device p0 and returns its handle, or -1 on failure; the handle is what the fx_ and
    /// ATFX_ calls take.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?fx_open@@YAHPADH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int fx_open(sbyte* p0, int p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void CleanAllDelayedPlayRecQueues(LINEINFOtag* p0);

    /// <summary>
    /// p1 receives the voice device handle tied to line device p0, so pass the address of a local
    /// int.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?gc_GetVoiceH@@YAHHPAH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int gc_GetVoiceH(int p0, int* p1);

    [DllImport("__ext__.dll", EntryPoint = "?fx_stopch@@YAHHH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int fx_stopch(int p0, int p1);

    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void rgy(sbyte* p0);

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int gc_GetNetworkH(int p0, int* p1);

    /// <summary>
    /// Must run once before the section is first entered; initializing a section that is in use
    /// corrupts its state.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void InitializeCriticalSection(_RTL_CRITICAL_SECTION* p0);

    [DllImport("__ext__.dll", EntryPoint = "?gc_Attach@@YAHHHK@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int gc_Attach(int p0, int p1, uint p2);

    /// <summary>
    /// Acknowledges call p0 with the details in p1 and completion mode p2.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?gc_CallAck@@YAHHPAU_GC_CALLACK_BLK@@K@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int gc_CallAck(int p0, GC_CALLACK_BLK* p1, uint p2);

    /// <summary>
    /// Sets which call-control events line device p0 reports: p1 is the mask and p2 says whether to
    /// set, add or remove those bits.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?gc_SetEvtMsk@@YAHHIH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int gc_SetEvtMsk(int p0, uint p1, int p2);

    /// <summary>
    /// Copies p2 bytes correctly even when the two ranges overlap, the case memcpy leaves
    /// undefined.
    /// </summary>
    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* memmove(void* p0, void* p1, uint p2);

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int gc_GetResourceH(int p0, int* p1, int p2);

    /// <summary>
    /// Installs p1 for device p0 and writes the previous setting through p2, so the caller can keep
    /// it and put it back later.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?dx_setdevuio@@YAHHPAUDX_UIO@@PAPAU1@@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dx_setdevuio(int p0, dx_uio* p1, dx_uio** p2);

    /// <summary>
    /// Converts by the current locale and writes at most p2 bytes; no terminator is written when
    /// the limit is reached, and a character that can't be converted gives 0xFFFFFFFF.
    /// </summary>
    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint wcstombs(sbyte* p0, char* p1, uint p2);

    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int tolower(int p0);

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dx_setchxfercnt(int p0, int p1);

    /// <summary>
    /// A full fence: neither the compiler nor the processor moves a read or write across it, which
    /// orders plain field accesses shared between threads.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void MemoryBarrier();

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int close(int p0);

    [DllImport("__ext__.dll", EntryPoint = "?dx_addvoldig@@YAHHDF@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dx_addvoldig(int p0, sbyte p1, short p2);

    /// <summary>
    /// Fills p1 for open descriptor p0 with 64-bit times but a 32-bit size, so lengths of 2 GB and
    /// over don't fit.
    /// </summary>
    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int _fstat64i32(int p0, _stat64i32* p1);

    /// <summary>
    /// Returns a pointer to a buffer the runtime reuses for the calling thread, so the next call
    /// overwrites it and the text must be copied first; the text is 24 characters plus a newline
    /// and a terminator, and null comes back for a negative time.
    /// </summary>
    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern sbyte* _ctime64(long* p0);

    [DllImport("__ext__.dll", EntryPoint = "?dx_addspddig@@YAHHDF@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dx_addspddig(int p0, sbyte p1, short p2);

    /// <summary>
    /// Returns a manual-reset event to non-signaled; an auto-reset event resets itself when it
    /// releases a waiter and doesn't need this.
    /// </summary>
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ResetEvent(void* p0);

    /// <summary>
    /// Signals the event: a manual-reset event releases every waiter and stays signaled, an
    /// auto-reset one releases one waiter and resets.
    /// </summary>
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int SetEvent(void* p0);

    /// <summary>
    /// Sets the speed or volume table p2 of type p1 on device p0; dx_getsvmt reads a table back.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?dx_setsvmt@@YAHHGPAU_dx_setsvmt@@G@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dx_setsvmt(int p0, ushort p1, dx_svmt* p2, ushort p3);

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int read(int p0, void* p1, uint p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void delete(void* p0);

    [DllImport("__ext__.dll", EntryPoint = "?dx_getsvmt@@YAHHGPAU_dx_setsvmt@@@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dx_getsvmt(int p0, ushort p1, dx_svmt* p2);

    [DllImport("__ext__.dll", EntryPoint = "?dx_clrsvcond@@YAHH@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dx_clrsvcond(int p0);

    /// <summary>
    /// p1 and p2 receive the device's current speed and volume, so pass the addresses of two local
    /// ints.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?dx_getcursv@@YAHHPAH0@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dx_getcursv(int p0, int* p1, int* p2);

    /// <summary>
    /// Makes one directory level only, so the parent must already exist; returns 0 on success and
    /// -1 otherwise, including when the directory is already there.
    /// </summary>
    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int _mkdir(sbyte* p0);

    /// <summary>
    /// Returns a new detector with default settings, or null when it can't be made.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern Fvad* fvad_new();

    /// <summary>
    /// p1 runs from 0 to 3, from least to most eager to report non-speech; any other value gives -1
    /// and leaves the mode as it was.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int fvad_set_mode(Fvad* p0, int p1);

    /// <summary>
    /// Must run before any other APR call; calls are counted, and each one is matched by
    /// apr_terminate.
    /// </summary>
    [DllImport("LIBAPR-1.DLL", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int apr_initialize();

    /// <summary>
    /// Replaces all attributes of p0 with p1, so clearing read-only this way also clears every
    /// other attribute; returns nonzero on success.
    /// </summary>
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int SetFileAttributesA(sbyte* p0, uint p1);

    /// <summary>
    /// Records from device p0 into the targets at p1, stopping on p2 conditions in format p3,
    /// mixing in the slot given by p5; in asynchronous mode the structures should stay in place
    /// until recording ends.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?dx_mreciottdata@@YAHHPAU_dx_iott@@PAUdv_tpt@@PAU_DX_XPB@@GPAU_SC_TSINFO@@@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dx_mreciottdata(int p0, dx_iott* p1, dv_tpt* p2, DX_XPB* p3, ushort p4, sc_tsinfo* p5);

    [DllImport("__ext__.dll", EntryPoint = "?dx_reciottdata@@YAHHPAU_dx_iott@@PAUdv_tpt@@PAU_DX_XPB@@G@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dx_reciottdata(int p0, dx_iott* p1, dv_tpt* p2, DX_XPB* p3, ushort p4);

    /// <summary>
    /// The value for parameter p1 of echo-cancel device p0 goes by address through p2.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?ec_setparm@@YAHHIPAX@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ec_setparm(int p0, uint p1, void* p2);

    /// <summary>
    /// Fails on a file marked read-only, so that attribute is cleared with SetFileAttributesA
    /// before deleting; returns nonzero on success.
    /// </summary>
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int DeleteFileA(sbyte* p0);

    /// <summary>
    /// Returns INVALID_FILE_ATTRIBUTES, all bits set, when the path is missing; test for that value
    /// first, since all bits set would also read as the directory bit.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint GetFileAttributesA(sbyte* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern apr_pool_t* apt_pool_create();

    /// <summary>
    /// Mode p1 is 0 for existence, 2 for write, 4 for read and 6 for both; returns 0 when allowed
    /// and -1 otherwise.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int _access(sbyte* p0, int p1);

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ec_stopch(int p0, uint p1, ushort p2);

    /// <summary>
    /// Returns the detector to its defaults, including mode and sample rate, so settings made with
    /// fvad_set_mode are set again after a reset.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void fvad_reset(Fvad* p0);

    /// <summary>
    /// Creates the log instance with output p0 and lowest priority p1, from pool p2, so it lives no
    /// longer than that pool; apt_log_instance_destroy ends it.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int apt_log_instance_create(apt_log_output_e p0, apt_log_priority_e p1, apr_pool_t* p2);

    /// <summary>
    /// Closes a search handle from FindFirstFileA; such handles go here and not to CloseHandle.
    /// </summary>
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int FindClose(void* p0);

    /// <summary>
    /// Clears the first p1 entries of the array at p0, so the array must hold at least p1 entries.
    /// </summary>
    [DllImport("__ext__.dll", EntryPoint = "?dx_clrtpt@@YAHPAUdv_tpt@@H@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int dx_clrtpt(dv_tpt* p0, int p1);

    /// <summary>
    /// Builds the directory layout under root p0 from pool p1, for use in unimrcp_client_create and
    /// the path builders.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern apt_dir_layout_t* apt_default_dir_layout_create(sbyte* p0, apr_pool_t* p1);

    /// <summary>
    /// Returns INVALID_HANDLE_VALUE when nothing matches or on error; otherwise the first match is
    /// already in p1 and the handle is closed with FindClose.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* FindFirstFileA(sbyte* p0, _WIN32_FIND_DATAA* p1);

    /// <summary>
    /// Opens the log file in directory p0 with prefix p1, p2 and p3 limiting file size and count,
    /// p4 choosing append, with memory from pool p5.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int apt_log_file_open(sbyte* p0, sbyte* p1, uint p2, uint p3, int p4, apr_pool_t* p5);

    /// <summary>
    /// The frame must be 10, 20 or 30 ms of 16-bit samples at the detector's rate, so at 8000 Hz p2
    /// is 80, 160 or 240; returns 1 for voice, 0 for none, and -1 for a bad length.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int fvad_process(Fvad* p0, short* p1, uint p2);

    /// <summary>
    /// Raises the system timer resolution to p0 milliseconds for the whole system; each call is
    /// matched by timeEndPeriod with the same value.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint timeBeginPeriod(uint p0);

    /// <summary>
    /// Undoes one timeBeginPeriod with the same value; an unmatched call leaves the finer
    /// resolution in place.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint timeEndPeriod(uint p0);

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint timeKillEvent(uint p0);

    /// <summary>
    /// p1 is the size in bytes of the structure at p0; on return it holds the shortest and longest
    /// timer periods, which bound the value passed to timeBeginPeriod.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint timeGetDevCaps(timecaps_tag* p0, uint p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* _getFiberPtrId();

    /// <summary>
    /// Runs exit-time cleanup without ending the process, so code after it still runs but the
    /// runtime's state is already torn down.
    /// </summary>
    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _cexit();

    /// <summary>
    /// Ends the process at once with exit code 3, skipping registered exit handlers and stream
    /// flushing.
    /// </summary>
    [DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void abort();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void __security_init_cookie();

    [DllImport("__ext__.dll", EntryPoint = "?__FrameUnwindFilter@@YAHPAU_EXCEPTION_POINTERS@@@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    /// <summary>
    /// Ends the process through the terminate handler and doesn't return.
    /// </summary>
    [DllImport("MSVCR120.dll", EntryPoint = "?terminate@@YAXXZ", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void terminate();

    /// <summary>
    /// These four calls coordinate one-time initialization across threads: lock and unlock guard
    /// the shared state, wait blocks a thread while another initializes, with p0 as its timeout,
    /// and notify wakes the waiting threads once initialization is done.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _Init_thread_wait(uint p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _Init_thread_notify();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _Init_thread_unlock();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _Init_thread_lock();
}
