// The namespace CampfireChallengesPatch imports; nothing in it is used.
namespace GALROVIA_Sigil
{
}
