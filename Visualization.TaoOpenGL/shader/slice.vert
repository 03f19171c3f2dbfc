// Slice quad: passes the 3D texture coordinate of the slice on.
void main()
{
	gl_TexCoord[0] = gl_MultiTexCoord0;
	gl_Position = ftransform();
}
