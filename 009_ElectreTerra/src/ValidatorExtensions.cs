/*
 * Extension method that treats a whole string as an email address when it matches a simple regex.
 */
using System.Text.RegularExpressions;

namespace Electre_Terra
{
    public static class ValidatorExtensions
    {
        public static bool IsValidEmailAddress(this string s)
        {
            Regex regex = new Regex(@"^[\w-\.]+@([\w-]+\.)+[\w-]{2,4}$");
            return regex.IsMatch(s);
        }
    }
}
