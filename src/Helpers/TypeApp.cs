/*
 * Internal enum with two values, tvPlay (0) and verTV (1), usable only inside this assembly.
 */
namespace App2.Helpers
{
    internal enum TypeApp
    {
        tvPlay,
        verTV,
    }
}
