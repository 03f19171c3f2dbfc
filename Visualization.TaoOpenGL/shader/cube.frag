// Writes the interpolated texture coordinate as colour: the ray's exit point in the back-face pass.
void main()
{
	gl_FragColor = gl_Color;
}
