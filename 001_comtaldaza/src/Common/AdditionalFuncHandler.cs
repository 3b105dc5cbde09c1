namespace com.taldaza.Common
{
  /// <summary>
  /// Additional function handler delegate
  /// </summary>
  public delegate object AdditionalFunctionHandler(string strName, object[] a_params);
}
