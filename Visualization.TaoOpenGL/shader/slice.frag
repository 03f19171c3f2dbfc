// Colours the density at this point of the slice through the transfer function, over black.
uniform sampler3D tex0; // volume, density = raw / 4096
uniform sampler1D tex1; // transfer function, RGBA over density 0 to 1

void main()
{
	float density = texture3D(tex0, gl_TexCoord[0].stp).r;
	vec4 color = texture1D(tex1, density);
	gl_FragColor = vec4(color.rgb * color.a, 1.0);
}
