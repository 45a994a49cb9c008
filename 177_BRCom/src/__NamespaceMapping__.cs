using System;

/// <summary>
/// Example: PP, then IIIII for five ints, then L for one reference, then V for no return value.
/// This matches the parameter list exactly.
/// </summary>
internal delegate void _JniMarshal_PPIIIIIL_V (IntPtr jnienv, IntPtr klass, int p0, int p1, int p2, int p3, int p4, IntPtr p5);
internal delegate void _JniMarshal_PPII_V (IntPtr jnienv, IntPtr klass, int p0, int p1);
internal delegate int _JniMarshal_PPILLLLLLL_I (IntPtr jnienv, IntPtr klass, int p0, IntPtr p1, IntPtr p2, IntPtr p3, IntPtr p4, IntPtr p5, IntPtr p6, IntPtr p7);
internal delegate int _JniMarshal_PPILLLLLL_I (IntPtr jnienv, IntPtr klass, int p0, IntPtr p1, IntPtr p2, IntPtr p3, IntPtr p4, IntPtr p5, IntPtr p6);
internal delegate int _JniMarshal_PPIL_I (IntPtr jnienv, IntPtr klass, int p0, IntPtr p1);
internal delegate int _JniMarshal_PPI_I (IntPtr jnienv, IntPtr klass, int p0);
internal delegate void _JniMarshal_PPI_V (IntPtr jnienv, IntPtr klass, int p0);
/// <summary>
/// J marks a long. PPJLI_I therefore takes a long, a reference and an int, and returns an int.
/// </summary>
internal delegate int _JniMarshal_PPJLI_I (IntPtr jnienv, IntPtr klass, long p0, IntPtr p1, int p2);
internal delegate void _JniMarshal_PPJLL_V (IntPtr jnienv, IntPtr klass, long p0, IntPtr p1, IntPtr p2);
internal delegate int _JniMarshal_PPLII_I (IntPtr jnienv, IntPtr klass, IntPtr p0, int p1, int p2);
internal delegate int _JniMarshal_PPLILIL_I (IntPtr jnienv, IntPtr klass, IntPtr p0, int p1, IntPtr p2, int p3, IntPtr p4);
internal delegate int _JniMarshal_PPLILL_I (IntPtr jnienv, IntPtr klass, IntPtr p0, int p1, IntPtr p2, IntPtr p3);
internal delegate int _JniMarshal_PPLIL_I (IntPtr jnienv, IntPtr klass, IntPtr p0, int p1, IntPtr p2);
internal delegate int _JniMarshal_PPLI_I (IntPtr jnienv, IntPtr klass, IntPtr p0, int p1);
internal delegate void _JniMarshal_PPLLI_V (IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1, int p2);
/// <summary>
/// This is the shape of n_KeyPresenceTest. Although the second parameter is named klass, it
/// receives the Java object called on; then come two references for key type and purpose, the int
/// index, and a bool result.
/// </summary>
internal delegate bool _JniMarshal_PPLLI_Z (IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1, int p2);
internal delegate int _JniMarshal_PPLLLLLLI_I (IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1, IntPtr p2, IntPtr p3, IntPtr p4, IntPtr p5, int p6);
/// <summary>
/// Fourteen L letters give fourteen IntPtr references, p0 through p13, and V means nothing is
/// returned.
/// </summary>
internal delegate void _JniMarshal_PPLLLLLLLLLLLLLL_V (IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1, IntPtr p2, IntPtr p3, IntPtr p4, IntPtr p5, IntPtr p6, IntPtr p7, IntPtr p8, IntPtr p9, IntPtr p10, IntPtr p11, IntPtr p12, IntPtr p13);
internal delegate int _JniMarshal_PPLLLLLLL_I (IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1, IntPtr p2, IntPtr p3, IntPtr p4, IntPtr p5, IntPtr p6);
internal delegate int _JniMarshal_PPLLLLLL_I (IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1, IntPtr p2, IntPtr p3, IntPtr p4, IntPtr p5);
internal delegate int _JniMarshal_PPLLLLL_I (IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1, IntPtr p2, IntPtr p3, IntPtr p4);
internal delegate int _JniMarshal_PPLLLL_I (IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1, IntPtr p2, IntPtr p3);
internal delegate void _JniMarshal_PPLLLL_V (IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1, IntPtr p2, IntPtr p3);
internal delegate int _JniMarshal_PPLLL_I (IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1, IntPtr p2);
internal delegate void _JniMarshal_PPLLL_V (IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1, IntPtr p2);
/// <summary>
/// S marks a short. This delegate takes two references, then two shorts, and returns an int.
/// </summary>
internal delegate int _JniMarshal_PPLLSS_I (IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1, short p2, short p3);
internal delegate int _JniMarshal_PPLLS_I (IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1, short p2);
internal delegate int _JniMarshal_PPLL_I (IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1);
/// <summary>
/// An L after the underscore means the method returns a JNI reference as an IntPtr.
/// </summary>
internal delegate IntPtr _JniMarshal_PPLL_L (IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1);
internal delegate void _JniMarshal_PPLL_V (IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1);
internal delegate int _JniMarshal_PPLSLLLL_I (IntPtr jnienv, IntPtr klass, IntPtr p0, short p1, IntPtr p2, IntPtr p3, IntPtr p4, IntPtr p5);
internal delegate int _JniMarshal_PPLSS_I (IntPtr jnienv, IntPtr klass, IntPtr p0, short p1, short p2);
internal delegate int _JniMarshal_PPLS_I (IntPtr jnienv, IntPtr klass, IntPtr p0, short p1);
/// <summary>
/// Z in a parameter position is a bool, here following one reference.
/// </summary>
internal delegate int _JniMarshal_PPLZ_I (IntPtr jnienv, IntPtr klass, IntPtr p0, bool p1);
internal delegate int _JniMarshal_PPL_I (IntPtr jnienv, IntPtr klass, IntPtr p0);
internal delegate IntPtr _JniMarshal_PPL_L (IntPtr jnienv, IntPtr klass, IntPtr p0);
internal delegate void _JniMarshal_PPL_V (IntPtr jnienv, IntPtr klass, IntPtr p0);
internal delegate int _JniMarshal_PPSLLLLLL_I (IntPtr jnienv, IntPtr klass, short p0, IntPtr p1, IntPtr p2, IntPtr p3, IntPtr p4, IntPtr p5, IntPtr p6);
internal delegate int _JniMarshal_PPSLLLLL_I (IntPtr jnienv, IntPtr klass, short p0, IntPtr p1, IntPtr p2, IntPtr p3, IntPtr p4, IntPtr p5);
internal delegate int _JniMarshal_PPSLLLL_I (IntPtr jnienv, IntPtr klass, short p0, IntPtr p1, IntPtr p2, IntPtr p3, IntPtr p4);
internal delegate int _JniMarshal_PPSLLL_I (IntPtr jnienv, IntPtr klass, short p0, IntPtr p1, IntPtr p2, IntPtr p3);
internal delegate int _JniMarshal_PPSLSL_I (IntPtr jnienv, IntPtr klass, short p0, IntPtr p1, short p2, IntPtr p3);
/// <summary>
/// Letters are read left to right in parameter order: a short, a reference, three shorts, then four
/// references, with an int result.
/// </summary>
internal delegate int _JniMarshal_PPSLSSSLLLL_I (IntPtr jnienv, IntPtr klass, short p0, IntPtr p1, short p2, short p3, short p4, IntPtr p5, IntPtr p6, IntPtr p7, IntPtr p8);
internal delegate int _JniMarshal_PPSLSS_I (IntPtr jnienv, IntPtr klass, short p0, IntPtr p1, short p2, short p3);
internal delegate int _JniMarshal_PPSLS_I (IntPtr jnienv, IntPtr klass, short p0, IntPtr p1, short p2);
internal delegate int _JniMarshal_PPSSLLLLLLLL_I (IntPtr jnienv, IntPtr klass, short p0, short p1, IntPtr p2, IntPtr p3, IntPtr p4, IntPtr p5, IntPtr p6, IntPtr p7, IntPtr p8, IntPtr p9);
internal delegate int _JniMarshal_PPSSLLLL_I (IntPtr jnienv, IntPtr klass, short p0, short p1, IntPtr p2, IntPtr p3, IntPtr p4, IntPtr p5);
/// <summary>
/// After the three shorts and four references, a short is the last parameter, p7.
/// </summary>
internal delegate int _JniMarshal_PPSSSLLLLS_I (IntPtr jnienv, IntPtr klass, short p0, short p1, short p2, IntPtr p3, IntPtr p4, IntPtr p5, IntPtr p6, short p7);
