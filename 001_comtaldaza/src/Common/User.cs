using Microsoft.Win32;

namespace com.taldaza.Common
{
  /// <summary>
  /// Defines a user in the system.
  /// </summary>
  public class User
  {
    /// <summary>
    /// Property for the email address of the user.
    /// </summary>
    public string Email
    {
      // The setters for Email and Password both recompute CheckSum, so it always matches the
      // current pair.
      get
      {
	return email;
      }
      set
      {
	email = value;
	UpdateCheckSum();
      }
    }

    /// <summary>
    /// Property for the hashed password value.
    /// </summary>
    public string Password
    {
      get
      {
	return password;
      }
      set
      {
	password = value;
	UpdateCheckSum();
      }

    }

    /// <summary>
    /// Property to return the valid check sum of the user and password.
    /// </summary>
    public int CheckSum
    {
      get
      {
	return checkSum;
      }
    }

    private string email = "";
    private string password = "";
    private int checkSum = 0;
    
    /// <summary>
    /// Creates a new User instance.
    /// </summary>
    public User()
    {
      // Registry here is a type in this namespace, constructed as an instance. It is not the
      // static Microsoft.Win32.Registry.
      Registry registry = new Registry();

      // The fallback defaults apply when no stored value exists. The cast assumes that a stored
      // value is a string.
      email = (string)registry.GetValue("Email", "user@domain.com");
      password = (string)registry.GetValue("Password", "password");
      UpdateCheckSum();

    } // end User constructor


    /// <summary>
    /// Private method to update the check sum property whenever a user's default
    /// properties change.  This ensures that the check sum is only valid for
    /// email and password combination.
    /// </summary>
    private void UpdateCheckSum()
    {
      // Concatenating the two strings means different pairs with the same joined string, such as
      // "ab"+"c" and "a"+"bc", give the same checksum.
      checkSum = Borg.Scramble(email + password);
      
    } // end UpdateCheckSum method


    /// <summary>
    /// Sets this user as the default user.
    /// </summary>
    public void Save()
    {
      // Only the email and password are stored; the checksum is recomputed whenever a User is
      // constructed.
      Registry registry = new Registry();
      registry.SetValue("Email", email);
      registry.SetValue("Password", password);
    }// end save method

  } // end User class
}
