/*
 * Encodes or decodes a string against a key string, one character at a time. With ab_flg true,
 * each character is averaged with a key character and the bit lost to rounding is appended to
 * as_str3. With ab_flg false, that bit string is read back to rebuild the characters. Each key
 * character serves a run of consecutive characters, so the key is stretched over the text instead
 * of repeated.
 */
using System;
using System.Windows.Forms;
using EhastaksharCommon;

namespace EhastaksharCommon
{
    public class CEncryptDecrypt
    {
        /// <summary>
        /// Encoding appends one digit per character to as_str3, so as_str3 must start empty for its
        /// digits to line up with character positions when decoding.
        /// </summary>
        public static string Decrypt(string as_str1, string as_str2,ref string as_str3, bool ab_flg)
        {
            long ll_len1 = 0;
            long ll_len2 = 0;
            long ll_max = 0;
            long ll_ascii1 = 0;
            long ll_ascii2 = 0;
            long ll_i1 = 0;
            long ll_j1 = 0;
            long ll_k1 = 0;
            long ll_ascii3 = 0;
            string ls_str1 = "";
            string ls_str2 = "";
            double ld1 = 0;
            double ld2 = 0;
            string ls_Return = "";

            int li_char = 0;

            try
            {

                ll_len1 = 0;
                ll_len2 = 0;
                ll_max = 0;
                ll_ascii3 = 0;
                ld1 = 0;
                ll_i1 = 1;
                ll_j1 = 1;
                ll_k1 = 1;

                ls_str2 = "";
                ls_str1 = "";


                ll_len1 = as_str1.Length;
                ll_len2 = as_str2.Length;
                // ll_max is the run length, len1/len2 rounded up. For 5 characters and a
                // 2-character key, 2.5 gives 2 plus 1, so key character 1 covers characters 1-3
                // and key character 2 covers 4-5. An empty key throws on the long division.
                ld2 = (Convert.ToDouble(ll_len1)) / (Convert.ToDouble(ll_len2));
                ll_max = ll_len1 / ll_len2;
                if (ld2 - ll_max > 0)
                {
                    ll_max += 1;
                }

                if (ab_flg == true)
                {
                    do
                    {
                        // All indices are 1-based, hence the - 1 in each Substring.
                        ll_k1 = 1;
                        do
                        {
                            li_char = (int)Convert.ToChar(as_str1.Substring(Convert.ToInt32(ll_i1 - 1), 1));
                            ll_ascii1 = (int)li_char;

                            li_char = (int)Convert.ToChar(as_str2.Substring(Convert.ToInt32(ll_j1) - 1, 1));
                            ll_ascii2 = (int)li_char;
                            // Example: 'B' (66) with key 'C' (67) sums to 133. The half, 66.5,
                            // truncates to 66, so 'B' is emitted and "1" is recorded.
                            ll_ascii3 = ll_ascii1 + ll_ascii2;
                            ld1 = (double)(ll_ascii3) / 2;
                            ll_ascii3 = (long)((double)(ll_ascii3) / 2);

                            if ((double)ld1 - (double)ll_ascii3 > 0)
                            {
                                as_str3 = as_str3 + "1";
                            }
                            else
                            {
                                as_str3 = as_str3 + "0";
                            }

                            ls_str1 = Convert.ToChar(ll_ascii3).ToString();

                            ls_str2 = ls_str2 + ls_str1;
                            ll_k1 += 1;
                            ll_i1 += 1;

                            // Pushing ll_k1 past ll_max ends the run when the text runs out
                            // mid-run, and the check after the loop then ends the outer loop.
                            if ((ll_i1) > ll_len1)
                            {
                                ll_k1 = ll_max + 1;
                            }
                        } while (ll_k1 <= ll_max);
                        if (ll_i1 > ll_len1)
                        {
                            ll_j1 = ll_len2 + 1;
                        }
                        else
                        {
                            ll_j1 += 1;
                        }
                    } while (ll_j1 <= ll_len2 || ll_i1 <= ll_len1);
                }
                else
                {
                    do
                    {
                        ll_k1 = 1;
                        do
                        {
                            li_char = (int)Convert.ToChar(as_str1.Substring(Convert.ToInt32(ll_i1) - 1, 1));
                            ll_ascii1 = (int)li_char;
                            // This reverses the averaging: 2 * 66 - 67 + 1 restores 66. A shorter
                            // or non-numeric as_str3 throws.
                            ll_ascii1 = ll_ascii1 * 2;
                            li_char = (int)Convert.ToChar(as_str2.Substring(Convert.ToInt32(ll_j1) - 1, 1));
                            ll_ascii2 = (int)li_char;
                            ll_ascii1 = ll_ascii1 - ll_ascii2;
                            ll_ascii1 = ll_ascii1 + Convert.ToInt32(as_str3.Substring(Convert.ToInt32(ll_i1) - 1, 1));
                            ls_str1 = Convert.ToChar(ll_ascii1).ToString();
                            ls_str2 = ls_str2 + ls_str1;
                            ll_k1 += 1;
                            ll_i1 += 1;
                            if ((ll_i1) > ll_len1)
                            {
                                ll_k1 = ll_max + 1;
                            }
                        } while (ll_k1 <= ll_max);
                        if (ll_i1 > ll_len1)
                        {
                            ll_j1 = ll_len2 + 1;
                        }
                        else
                        {
                            ll_j1 += 1;
                        }
                    } while (ll_j1 <= ll_len2 || ll_i1 <= ll_len1);
                }
                ls_Return = ls_str2;

            }
            catch (Exception errorObj)
            {                
                // Any failure returns an empty string, but digits already appended to as_str3 are
                // kept.
                CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog("CEncryptDecrypt.cs", "Decrypt", "", "", "Exception error.", errorObj);
                ls_Return = "";
            }
            return( ls_Return);

           
        }
       
    }
}
