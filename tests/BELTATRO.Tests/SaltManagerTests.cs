using BELTATRO.Core.Common.Authentication;
using System;
using Xunit;

namespace BELTATRO.Tests
{
    /// <summary>Password hashing that login and the seeded administrator account rely on.</summary>
    public class SaltManagerTests
    {
        [Fact]
        public void HashIsPbkdf2Sha1AndDependsOnPasswordAndSalt()
        {
            // PBKDF2-HMAC-SHA1 with the program's parameters (9809 iterations, 35 bytes), as login and
            // the seeded administrator use them; the expected value was computed independently.
            string hash = SaltManager.HashPassword("admin", "saltsaltsalt", 9809, 35);
            Assert.Equal("OSYspPW7AhHDuXTmiwltB8VMdMhflnqkjqcZX0+nCYWrpA0=", hash);
            Assert.Equal(hash, SaltManager.HashPassword("admin", "saltsaltsalt", 9809, 35));
            Assert.NotEqual(hash, SaltManager.HashPassword("admin", "saltsaltsalu", 9809, 35));
            Assert.NotEqual(hash, SaltManager.HashPassword("admin1", "saltsaltsalt", 9809, 35));

            // A new salt is length random bytes, Base64-encoded.
            string salt = SaltManager.GenerateSalt(35);
            Assert.Equal(35, Convert.FromBase64String(salt).Length);
            Assert.NotEqual(salt, SaltManager.GenerateSalt(35));
        }
    }
}
