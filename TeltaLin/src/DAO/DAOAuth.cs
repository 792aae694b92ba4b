/*
 * Declares DAOAuth in the TeltaLin.DAO namespace as a public class with no members.
 */
namespace TeltaLin.DAO;
public class DAOAuth
{
}
