namespace Draberix.Forms
{
}
