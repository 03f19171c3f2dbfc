// Colour cube: the colour is the texture coordinate of the corner.
void main()
{
	gl_FrontColor = gl_Color;
	gl_Position = ftransform();
}
